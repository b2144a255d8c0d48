/*
 * Parameterless notification signature for help being requested from the info panel.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void InfoPanelHelpRequestedEvent();
}

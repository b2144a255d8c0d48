/*
 * Parameterless notification signature for a dialog having been shown.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DialogShownEvent();
}

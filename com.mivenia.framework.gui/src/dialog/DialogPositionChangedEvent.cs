/*
 * Parameterless notification signature for a change in a dialog's position.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DialogPositionChangedEvent();
}

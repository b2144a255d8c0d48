/*
 * Parameterless notification signature for a dialog being hidden or closed.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DialogHiddenOrClosedEvent();
}

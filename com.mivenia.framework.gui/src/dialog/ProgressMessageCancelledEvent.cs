/*
 * Parameterless notification signature for a progress message that has been cancelled.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void ProgressMessageCancelledEvent();
}

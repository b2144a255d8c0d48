/*
 * Reports a dialog's new error count, together with the dialog that raised it.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void CountErrorsChangedEvent( DialogBase dialogSource, int nErrors );
}

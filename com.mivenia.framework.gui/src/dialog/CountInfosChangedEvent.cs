/*
 * Reports a dialog's new info count, together with the dialog that raised it.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void CountInfosChangedEvent( DialogBase dialogSource, int nInfos );
}

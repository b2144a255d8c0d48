/*
 * Reports a dialog's new warning count, together with the dialog that raised it.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void CountWarningsChangedEvent( DialogBase dialogSource, int nWarnings );
}

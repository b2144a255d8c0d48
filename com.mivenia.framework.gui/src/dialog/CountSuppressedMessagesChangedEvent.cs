/*
 * Reports the new number of suppressed messages as a single count.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void CountSuppressedMessagesChangedEvent( int nMessages );
}

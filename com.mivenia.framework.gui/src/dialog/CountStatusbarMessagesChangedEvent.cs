/*
 * Reports the new number of status bar messages as a single count.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void CountStatusbarMessagesChangedEvent( int nMessages );
}

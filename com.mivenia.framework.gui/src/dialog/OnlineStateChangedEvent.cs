/*
 * Reports the new online state; isOnline is true when online.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void OnlineStateChangedEvent( bool isOnline );
}

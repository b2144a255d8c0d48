/*
 * Info panel navigation request; backward is true to navigate backward rather than forward.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void InfoPanelNavigationRequestedEvent( bool backward );
}

/*
 * Info panel request for the tipp identified by the given number.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void InfoPanelTippRequestedEvent( int tipp );
}

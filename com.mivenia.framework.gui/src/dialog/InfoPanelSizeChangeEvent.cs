/*
 * Reports the info panel's new size state; isMinimized is true when minimized.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void InfoPanelSizeChangeEvent( bool isMinimized );
}

/*
 * Dialog side of the info panel: focus, stepping to the next error, warning or info control, and
 * minimizing the panel.
 */
namespace com.mivenia.framework.gui.dialog.interfaces
{
    public interface IInfoPanelDialog
    {
        event InfoPanelSizeChangeEvent InfoPanelSizeChange;

        void Focus();

        bool FocusNextErrorControl();

        bool FocusNextWarningControl();

        bool FocusNextInfoControl();

        void MinimizeInfoPanel(bool bMinimize);
    }
}

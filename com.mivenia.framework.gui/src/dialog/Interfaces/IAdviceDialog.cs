/*
 * Dialog contract for tracking controls that carry errors, warnings or infos. For each severity it
 * exposes a count and a list of controls and can move focus to the next such control. It can also
 * mark a control's background for a severity, and it names its parent dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.dialog.interfaces
{
    public interface IAdviceDialog
    {
        int CountErrorControls
        {
            get;
        }

        int CountInfoControls
        {
            get;
        }

        int CountWarningControls
        {
            get;
        }

        bool FocusNextErrorControl();

        bool FocusNextInfoControl();

        bool FocusNextWarningControl();

        List<Control> InfoControls
        {
            get;
        }

        List<Control> ErrorControls
        {
            get;
        }

        List<Control> WarningControls
        {
            get;
        }

        /// <summary>
        /// Called when the background Color of this Control must be marked
        /// </summary>
        void MarkControl(Control c, Severity severity);

        DialogBase ParentDialog { get; }
    }
}

using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding.interfaces
{
    /// <summary>
    /// This Interface will be implemented by a form or field provider
    /// </summary>
    public interface IMiveniaErrorProvider
    {
        /// <summary>
        /// This has the same signature as IAdviceDialog.MarkControl, so the owning dialog can
        /// supply that method here.
        /// </summary>
        MarkControlDelegate MarkControlDelegate
        {
            get;
            set;
        }

        /// <summary>
        /// Del all anotations for control
        /// </summary>
        void ClearAnnotations(Control control);

        /// <summary>
        /// Del all annotations for control and add this annotation.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="newAnnotation"></param>
        void UpdateAnnotation(Control control, Annotation newAnnotation);

        string GetControlLabel(Control control);

        /// <summary>
        /// This is the reverse of GetControlLabel: it goes from a label to the control the label
        /// describes.
        /// </summary>
        Control GetControl2Label(Label label);

        /// <summary>
        /// Pass a resource id here, not the final message text.
        /// </summary>
        void ShowValidationError(Control control, string resourceIdMessage);
        void ShowValidationWarning(Control control, string resourceIdMessage);
        void ShowValidationInfo(Control control, string resourceIdMessage);

        void ClearValidatonsForControl(Control control);
        void ClearAllValidations();
        
        Annotation GetControlAnnotation(Control control);
        
        /// <summary>
        /// Returns the highest severity among the current annotations.
        /// </summary>
        Severity MaxSeverity();
    }
}

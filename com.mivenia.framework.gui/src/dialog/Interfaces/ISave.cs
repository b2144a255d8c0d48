using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// SaveDialog implementations call ValidateDialog before saving, and the result is a Severity
    /// rather than a bool.
    /// </summary>
    public interface ISave
    {
        /// <summary>
        /// Always validate the entities first by calling ValidateDialog.
        /// </summary>
        bool SaveDialog();

        /// <summary>
        /// Checks all the input fields on the dialog.
        /// </summary>
        /// <returns>true if all neccessary inputs are filled</returns>
        Severity ValidateDialog();
    }
}

namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// CancelDialog returns false to keep the dialog open, for example when the user cancels the
    /// save question.
    /// </summary>
    public interface ICancel
    {
        /// <summary>
        /// Cancel the Dialog by answering the question "Save data?" and
        /// execution of the users answer.
        /// </summary>
        /// <param name="silent">Do not ask. Use default action on dirty flag.</param>
        /// <param name="saved">true is returned if something has not been saved, including the cancelled saving.</param>
        /// <returns>True if the dialog should be closed</returns>
        bool CancelDialog(bool silent, out bool saved);

        /// <summary>
        /// Reloads the dialog and rebind all the controls with the actual data.
        /// </summary>
        void ReloadDialog();
    }
}

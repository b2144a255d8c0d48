namespace com.mivenia.family.dialog.anwendungsdialog.commands {

    /// <summary>
    /// A command of the main window: Execute runs it, Enabled tells whether it may run now.
    /// </summary>
    public interface ICommand {
        bool Enabled();

        void Execute();
    }
}

using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// Adds save, undo and redo of a clean value to a state bound to one control.
    /// </summary>
    public interface IWinFormsChangeState : IWinFormsState{
        /// <summary>
        /// the watched control
        /// </summary>
        Control WatchedControl { get; }

        /// <summary>
        /// Use this to set the "clean" state. Typically you would call this after you save something from
        /// a dirty state. On successful save, call "begin" to refetch the clean state from the control AND
        /// reset the dirty flag. 
        /// </summary>
        void Begin();

        /// <summary>
        /// Typically called only when the state is dirty. Set the control back to it's clean content
        /// without changing the state.
        /// </summary>
        void Undo();

        /// <summary>
        /// Restores a dirty state from where 'Undo' left off.
        /// </summary>
        void Redo();
    }
}

using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State indicating changes of undo/redo content.
    /// Compares initial state with state after undo/redo.
    /// </summary>
    public abstract class AbstractWinFormsChangeState<T> : AbstractWinFormsState, IWinFormsChangeState
    {
        /// <summary>
        /// State indicating changes of undo/redo content.
        /// Compares initial state with state after undo/redo.
        /// @param control The watched control.
        /// </summary>
        protected AbstractWinFormsChangeState(Control control) : base(control)
        {
        }

        /// <summary>
        /// Getter for original content.
        /// </summary>
        protected T CleanContent { get; set; }

        /// <summary>
        /// Getter for undone content.
        /// </summary>
        protected T UndoneContent { get; set; }

        ///
        public void Begin()
        {
            // Records the displayed value as the clean baseline; Undo restores this value.
            CleanContent = DisplayedContent;
            UndoneContent = CleanContent;
            CheckStateChange();
        }

        ///
        public void Undo()
        {
            UndoRedo(true);
        }

        ///
        public void Redo()
        {
            UndoRedo(false);
        }

        ///
        private void UndoRedo(bool isUndo)
        {
            if (isUndo)
            {
                // Only Undo captures the current value, so Redo without an earlier Undo restores
                // the clean content, as set by Begin.
                UndoneContent = DisplayedContent;
            }
            DisplayedContent = isUndo ? CleanContent : UndoneContent;
            //refresh display
            foreach (Binding bind in WatchedControl.DataBindings)
            {
                bind.WriteValue();
            }
            CheckStateChange();
        }

        /// <summary>
        /// Getter for the watched control.
        /// </summary>
        public abstract Control WatchedControl { get; }

        /// <summary>
        /// Getter and setter for content in displayed control.
        /// </summary>
        protected abstract T DisplayedContent { get; set; }
    }
}

/*
 * Keeps undo and redo stacks of change-state groups, one group per control, so edits are reverted
 * and reapplied a control at a time. Register files each change into its control's group, moves
 * that group to the top of the undo stack and clears the redo stack. UndoStep and RedoStep replay
 * the top group and shift it to the other stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.framework.states.winforms;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    /// <summary>
    /// Records the states changes of IWinFormsChangeState and gives you the possibility
    /// to Undo and/or Redo the changes step by step on several control at a time.
    /// </summary>
    internal class ChangeRecorder
    {
        /// <summary>
        /// True only while a group is being replayed; Register ignores every call while it is set.
        /// </summary>
        public bool IsActing { get; private set; }

        /// <summary>
        /// Oldest group first; the last entry is the one undone next.
        /// </summary>
        private readonly List<KeyValuePair<Control, List<IWinFormsChangeState>>> _undoStack =
            new List<KeyValuePair<Control, List<IWinFormsChangeState>>>();

        private readonly List<KeyValuePair<Control, List<IWinFormsChangeState>>> _redoStack =
            new List<KeyValuePair<Control, List<IWinFormsChangeState>>>();

        /// <summary>
        /// Drops every group of the control from both stacks.
        /// </summary>
        public void Reset(Control forControl)
        {
            _undoStack.RemoveAll(cs => cs.Key == forControl);
            _redoStack.RemoveAll(cs => cs.Key == forControl);
        }

        /// <summary>
        /// Returns whether this call discarded redo entries, or false when it is ignored during a
        /// replay.
        /// </summary>
        public bool Register(IWinFormsChangeState changeState)
        {

            if (IsActing)
            {
                return false;
            }

            bool dirtyRedo = _redoStack.Any();
            _redoStack.Clear();

            // While CollectChanges reports a control, changes are filed under it instead of under
            // their own watched control.
            Control control = CollectChanges.CollectingFor() ?? changeState.WatchedControl;
            int undoIndex = _undoStack.FindIndex(kvp => kvp.Key == control);

            // An enabled state is removed from its group instead of added, and a group left empty
            // is dropped.
            if (changeState.IsEnabled)
            {
                RemoveUndoAtIndex(undoIndex, changeState);
                return dirtyRedo;
            }

            // Example: with [A, B], a change for A moves A last to give [B, A] and appends to it;
            // a change for C gives [A, B, C].
            if (undoIndex < 0)
            {
                _undoStack.Add(new KeyValuePair<Control, List<IWinFormsChangeState>>(control, new List<IWinFormsChangeState>()));
            }
            else if (undoIndex < _undoStack.Count - 1)
            {
                MakeUndoLast(undoIndex);
            }

            _undoStack[_undoStack.Count - 1].Value.Add(changeState);

            return dirtyRedo;
        }

        public void UndoStep()
        {
            UndoRedoStep(true);
        }

        public void RedoStep()
        {
            UndoRedoStep(false);
        }

        public bool AnyRedo()
        {
            return _redoStack.Any();
        }

        public bool AnyUndo()
        {
            return _undoStack.Any();
        }

        /// <summary>
        /// Sets IsActing for the span of a using block and clears it on Dispose, also when a replay
        /// throws.
        /// </summary>
        private class Acting : IDisposable
        {
            private readonly ChangeRecorder _changeRecorder;
            public Acting(ChangeRecorder changeRecorder)
            {
                changeRecorder.IsActing = true;
                _changeRecorder = changeRecorder;
            }

            public void Dispose()
            {
                _changeRecorder.IsActing = false;
            }
        }

        private void UndoRedoStep(bool isUndo)
        {
            List<KeyValuePair<Control, List<IWinFormsChangeState>>> stackFrom = (isUndo ? _undoStack : _redoStack);

            if (!stackFrom.Any())
            {
                return;
            }

            KeyValuePair<Control, List<IWinFormsChangeState>> kvp = stackFrom.Last();

            // Changes raised by Undo or Redo here reach Register while IsActing holds, so they are
            // not recorded.
            using (new Acting(this))
            {
                foreach (var changeState in kvp.Value)
                {
                    if (isUndo) changeState.Undo();
                    else changeState.Redo();
                }
            }

            // The group moves intact, so a redo replays exactly what the undo reverted.
            stackFrom.RemoveAt(stackFrom.Count -1);
            (isUndo ? _redoStack : _undoStack).Add(kvp);
        }


        private void RemoveUndoAtIndex(int index, IWinFormsChangeState changeState)
        {
            if (index < 0 || index >= _undoStack.Count) return;
            _undoStack[index].Value.Remove(changeState);
            if (!_undoStack[index].Value.Any())
            {
                _undoStack.RemoveAt(index);
            }
        }

        private void MakeUndoLast(int index)
        {
            KeyValuePair<Control, List<IWinFormsChangeState>> kvp = _undoStack[index];
            _undoStack.RemoveAt(index);
            _undoStack.Add(kvp);
        }
    }
}

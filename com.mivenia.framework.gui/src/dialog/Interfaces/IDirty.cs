/*
 * Undo and redo steps with a dirty flag; DirtyChanged reports whether undo and redo are available.
 */
namespace com.mivenia.framework.gui.dialog.interfaces
{
    public interface IDirty
    {
        void UndoStep();

        void RedoStep();

        bool IsDirty
        {
            get;
        }

        event DirtyChangedEvent DirtyChanged;

    }
}

/*
 * Reports dirty-state changes along with whether undo and redo are currently possible.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DirtyChangedEvent( bool canUndo, bool canRedo );
}

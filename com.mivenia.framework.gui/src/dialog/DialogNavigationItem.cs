/*
 * Pairs a dialog, fixed at construction, with a context object that can be replaced later.
 */
namespace com.mivenia.framework.gui.dialog
{
    public class DialogNavigationItem
    {
        public DialogNavigationItem(DialogBase dialog)
        {
            Dialog = dialog;
        }

        public DialogBase Dialog { get; }

        public object Context { get; set; }
    }
}

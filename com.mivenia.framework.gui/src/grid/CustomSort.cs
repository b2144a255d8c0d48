/*
 * Callback that receives the sortable binding list's sort compare arguments.
 */
namespace com.mivenia.framework.gui.grid
{
    public delegate void CustomSort(SortableBindingListSortCompareEventArgs args);
}

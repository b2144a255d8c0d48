/*
 * A BindingList that sorts itself in place with PropertyComparer<T> when a bound control asks for
 * a sort by property. Its static constructor forwards PropertyComparer<T>.SortEvent to its own
 * static SortEvent. That is the event GridFormatter.RegisterSortMethod attaches to, so
 * per-property comparisons reach handlers subscribed on the list type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.framework.gui.grid
{
    public class SortableBindingList<T> : BindingList<T>
    {
        public static event CustomSort SortEvent;
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        public static void OnSort(SortableBindingListSortCompareEventArgs args)
        {
            if (SortEvent != null)
            {
                SortEvent(args);
            }
        }
        public static void AddCustomSortedColumn(string headerText)
        {
            PropertyComparer<T>.AddCustomSortedColumn(headerText);
        }
        public static SortableBindingList<T> GetList(IEnumerable<T> iter)
        {
            SortableBindingList<T> list = new SortableBindingList<T>();

            foreach (T element in iter)
            {
                list.Add(element);
            }

            return list;
        }

        /// <summary>
        /// Runs once per closed type T, before the type is first used, so the forwarding is
        /// attached once.
        /// </summary>
        static SortableBindingList()
        {
            PropertyComparer<T>.SortEvent += SortableBindingListSortEvent;
        }
        public static void SortableBindingListSortEvent(SortableBindingListSortCompareEventArgs args)
        {
            SortableBindingList<T>.OnSort(args);
        }
        #region Override Methods

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }
        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }
        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }
        /// <summary>
        /// Only clears the flag; the items keep their current order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _isSorted = false;
        }
        /// <summary>
        /// Only a List&lt;T&gt; backing store can be sorted in place, which the parameterless
        /// constructor provides; anything else leaves the list marked unsorted. The Reset
        /// notification makes bound grids reload every row in the new order.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            _sortDirection = direction;
            _sortProperty = property;
            if (Items is List<T> items)
            {
                PropertyComparer<T> pc = new PropertyComparer<T>(property, direction);
                items.Sort(pc);
                _isSorted = true;
            }
            else
            {
                _isSorted = false;
            }
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        #endregion
    }
}

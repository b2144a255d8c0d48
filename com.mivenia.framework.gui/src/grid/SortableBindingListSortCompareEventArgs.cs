/*
 * Carries one pairwise comparison from PropertyComparer to SortEvent handlers: the two whole
 * items, the property name and the direction. A handler that decides writes SortResult and sets
 * the inherited Handled flag; while Handled stays false, the comparer ignores SortResult and uses
 * its own comparison.
 */
using System.ComponentModel;

namespace com.mivenia.framework.gui.grid
{
    public class SortableBindingListSortCompareEventArgs : HandledEventArgs
    {
        private readonly object _value1;
        private readonly object _value2;
        private readonly string _columnName;
        private readonly ListSortDirection _direction;

        public SortableBindingListSortCompareEventArgs(object value1, object value2, string columnName, ListSortDirection direction)
        {
            _value1 = value1;
            _direction = direction;
            _columnName = columnName;
            _value2 = value2;
        }

        public int SortResult { get; set; }

        public object Value1
        {
            get { return _value1; }
        }

        public object Value2
        {
            get { return _value2; }
        }

        public string ColumnName
        {
            get { return _columnName; }
        }

        public ListSortDirection Direction
        {
            get { return _direction; }
        }
    }
}

/*
 * Compares two items of type T by one property for sorting. Compare reads the property from both
 * items by reflection. If the property name was added through AddCustomSortedColumn, it first
 * raises the static SortEvent with the whole items and uses SortResult when a handler sets
 * Handled. Otherwise values are ordered with nulls lowest, then by IComparable, then by equality
 * and ordinal string comparison, reversed for Descending. The column-name list and the event are
 * static, so all instances of one closed PropertyComparer<T> share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.framework.gui.grid
{
    public class PropertyComparer<T> : System.Collections.Generic.IComparer<T>
    {
        private readonly PropertyDescriptor _property;
        private readonly ListSortDirection _direction;
        /// <summary>
        /// One list per closed type T; duplicates are ignored and no code here removes names.
        /// </summary>
        private static readonly List<string> ListCustomSortedColumnNames = new List<string>();
        public static event CustomSort SortEvent;

        public virtual void OnSort(SortableBindingListSortCompareEventArgs args)
        {
            if (SortEvent != null)
            {
                SortEvent(args);
            }
        }

        public static void AddCustomSortedColumn(string columnName)
        {
            if (!ListCustomSortedColumnNames.Contains(columnName))
            {
                ListCustomSortedColumnNames.Add(columnName);
            }
        }

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        public int Compare(T xWord, T yWord)
        {
            // Values are read before the custom check, so a property missing on the runtime type
            // throws even when a handler would answer.
            Object xValue = GetPropertyValue(xWord, _property.Name);
            Object yValue = GetPropertyValue(yWord, _property.Name);

            if (ListCustomSortedColumnNames.Contains(_property.Name))
            {
                SortableBindingListSortCompareEventArgs args = new SortableBindingListSortCompareEventArgs(xWord, yWord, _property.Name, _direction);

                OnSort(args);

                if (args.Handled)
                {
                    return args.SortResult;
                }
            }

            if (_direction == ListSortDirection.Descending)
            {
                return CompareDescending(xValue, yValue);
            }

            return CompareAscending(xValue, yValue);
        }
        public bool Equals(T xWord, T yWord)
        {
            return xWord.Equals(yWord);
        }
        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }

        /// <summary>
        /// Example: null against 3 gives -1 here and 1 in CompareDescending, so nulls sort first
        /// ascending and last descending.
        /// </summary>
        private static int CompareAscending(Object xValue, Object yValue)
        {
            int result;
            if (xValue == null && yValue == null)
            {
                result = 0;
            }
            else if (xValue == null)
            {
                result = -1;
            }
            else if (yValue == null)
            {
                result = 1;
            }
            else if (xValue is IComparable && yValue is IComparable)
            {
                result = (xValue as IComparable).CompareTo(yValue);
            }
            else
            {
                if (xValue.Equals(yValue))
                {
                    result = 0;
                }
                else
                {
                    result = String.Compare(xValue.ToString(), yValue.ToString(), StringComparison.Ordinal);
                }
            }
            return result;
        }

        private static int CompareDescending(Object xValue, Object yValue)
        {
            return CompareAscending(xValue, yValue) * -1;
        }
        private static Object GetPropertyValue(T value, string property)
        {
            return value.GetType().GetProperty(property).GetValue(value, null);
        }
    }
}

/*
 * Holds a version as an integer array and converts it to and from dotted text through Value. A
 * subclass supplies Name and may pass a callback that receives the new elements whenever Value is
 * set.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// A dotted version such as "11.0" stored as an attribute; versions compare element by element,
    /// a missing element counting as 0.
    /// </summary>
    public abstract class VersionAttribute : IAttribute, IComparable<VersionAttribute>
    {
        private int[] _elements;
        /// <summary>
        /// Set only by the string constructor. The array constructor leaves it null, so setting
        /// Value then updates only this object.
        /// </summary>
        private readonly Action<int[]> _setValue;

        protected VersionAttribute(string version, Action<int[]> setValue)
        {
            _elements = Parse(version);
            _setValue = setValue;
        }

        protected VersionAttribute(int[] elements)
        {
            // A null array becomes empty. An empty version prints as an empty string and compares
            // equal to an all-zero version.
            _elements = elements ?? new int[0];
        }

        #region IAttribute Members

        public abstract string Name { get; }

        public bool CanBeSkipped
        {
            get { return false; }
        }

        public string Value
        {
            // Joins the elements with invariant digits; for example, {11, 0} gives "11.0".
            get { return string.Join(".", _elements.Select(e => e.ToString(CultureInfo.InvariantCulture))); }
            set
            {
                _elements = Parse(value);
                if (_setValue != null) _setValue(_elements);
            }
        }

        #endregion

        public int CompareTo(VersionAttribute other)
        {
            // Runs up to the longer length. For example, 11.0.1 against 11.0 compares 11 with 11,
            // then 0 with 0, then 1 with the padded 0, and returns a positive result. 11 and
            // 11.0.0 compare equal.
            for (var i = 0; i < Math.Max(_elements.Length, other._elements.Length); i++)
            {
                var cmp = ElementAt(i).CompareTo(other.ElementAt(i));
                if (cmp != 0) return cmp;
            }
            return 0;
        }

        public static bool operator >=(VersionAttribute left, VersionAttribute right)
        {
            return left.CompareTo(right) >= 0;
        }

        public static bool operator <=(VersionAttribute left, VersionAttribute right)
        {
            return left.CompareTo(right) <= 0;
        }

        private int ElementAt(int index)
        {
            return index < _elements.Length ? _elements[index] : 0;
        }

        private static int[] Parse(string version)
        {
            // Null or empty text gives an empty array. Any part that int.Parse rejects throws a
            // FormatException; the empty middle part of "1..2" is one such case.
            return string.IsNullOrEmpty(version) ? new int[0] : version.Split('.').Select(e => int.Parse(e, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}

/*
 * Compares business objects by value, using snapshots that map property names to a declared type
 * and a value. BoHelper's extension methods build a snapshot with CreateSnapshot and compare it
 * with BoSnapshot.Equals. BoSnapshot is filled once in its constructor from three parallel
 * sequences, and Get reads a single entry back out.
 */
using com.mivenia.family.businessobjects.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.common
{
    public static class BoHelper
    {
        public static bool EqualsSnapshot(this IRelatable bo, BoSnapshot snapshot)
        {
            // Builds a fresh snapshot of the object's current state, so any changes made since the
            // given snapshot was taken make the result false.
            return bo.CreateSnapshot().Equals(snapshot);
        }

        public static bool EqualsBo(this IRelatable bo, IRelatable other)
        {
            return bo.CreateSnapshot().Equals(other.CreateSnapshot());
        }
    }

    public class BoSnapshot
    {
        private readonly IDictionary<string, object> _properties = new Dictionary<string, object>();
        private readonly IDictionary<string, Type> _types = new Dictionary<string, Type>();

        public BoSnapshot(IEnumerable<String> names, IEnumerable<Type> types, IEnumerable<Object> values)
        {
            var nameEnumerator = names.GetEnumerator();
            var typeEnumerator = types.GetEnumerator();
            var valueEnumerator = values.GetEnumerator();
            // Walks the three sequences in step and stops at the end of the shortest one, so extra
            // names, types or values are dropped.
            while (nameEnumerator.MoveNext() && typeEnumerator.MoveNext() && valueEnumerator.MoveNext())
            {
                // Entries with a null name are skipped. A repeated name overwrites the earlier
                // entry, so the last one wins.
                if (nameEnumerator.Current != null)
                {
                    _types[nameEnumerator.Current] = typeEnumerator.Current;
                    _properties[nameEnumerator.Current] = valueEnumerator.Current;
                }

            }
        }


        public bool Equals(BoSnapshot other)
        {
            // The entry counts must match. Together with the per-key lookup below, this means both
            // snapshots have the same set of names.
            if (_properties.Count != other._properties.Count)
                return false;

            foreach (string name in _properties.Keys)
            {
                // Wurde eine neue Property hinzugefügt?
                Type otherType;
                object otherValue;
                if (!other._types.TryGetValue(name, out otherType)
                    || !other._properties.TryGetValue(name, out otherValue))
                    return false;

                // Ist die Property nun von anderen Typ?
                    if (otherType != _types[name])
                        return false;

                // gewöhnlicher Vergleich  der Werte
                object value = _properties[name];
                // Fails when exactly one side is null. When both are null the entry counts as
                // equal and the loop moves on.
                if (value == null != (otherValue == null))
                    return false;

                // Uses the other value's Equals. For example, two GeoCoordinate values are equal
                // here only if GeoCoordinate.Equals says so, not just if they are the same
                // reference.
                if (otherValue != null && !otherValue.Equals(value))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns default(T) when the name is missing or when T is not exactly the stored type.
        /// For example, Get&lt;object&gt; on an entry stored as string returns null, because
        /// subtypes do not match.
        /// </summary>
        public T Get<T>(string name)
        {
            Type tpye;
            object result;
            if(!_types.TryGetValue(name,out tpye)||
                !_properties.TryGetValue(name,out result)||
                tpye != typeof(T))
                return default(T);

            return (T) result;

        }
    }
}

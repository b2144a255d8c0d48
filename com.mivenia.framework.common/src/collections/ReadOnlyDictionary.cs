/*
 * Exposes an existing dictionary through IDictionary while refusing every change made through this
 * wrapper. Reads are forwarded to the wrapped dictionary, which is held by reference, so changes
 * made directly to it later show up here. Mutating members throw NotSupportedException; most are
 * explicit interface implementations, reachable only after a cast to the interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.mivenia.framework.common.collections
{
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _innerDictionary;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> innerDictionary)
        {
            _innerDictionary = innerDictionary;
        }

        /// <summary>
        /// Explicit implementation: code holding a ReadOnlyDictionary variable does not see this
        /// Add without casting.
        /// </summary>
        void IDictionary<TKey, TValue>.Add(TKey key, TValue value)
        {
            throw new NotSupportedException("DictionaryIsReadOnly");
        }

        public bool ContainsKey(TKey key)
        {
            return _innerDictionary.ContainsKey(key);
        }

        public ICollection<TKey> Keys
        {
            get { return _innerDictionary.Keys; }
        }

        bool IDictionary<TKey, TValue>.Remove(TKey key)
        {
            throw new NotSupportedException("DictionaryIsReadOnly");
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _innerDictionary.TryGetValue(key, out value);
        }

        public ICollection<TValue> Values
        {
            get { return _innerDictionary.Values; }
        }

        public TValue this[TKey key]
        {
            get { return _innerDictionary[key]; }
            // The indexer is public for reading, so an assignment through it compiles but fails at
            // run time.
            set { throw new NotSupportedException("DictionaryIsReadOnly"); }
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException("DictionaryIsReadOnly");
        }

        void ICollection<KeyValuePair<TKey, TValue>>.Clear()
        {
            throw new NotSupportedException("DictionaryIsReadOnly");
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            return _innerDictionary.Contains(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _innerDictionary.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerDictionary.Count; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
        {
            // Reports read-only regardless of whether the wrapped dictionary accepts changes.
            get { return true; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException("DictionaryIsReadOnly");
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            // Enumeration comes straight from the wrapped dictionary, so it follows that
            // dictionary's order.
            return _innerDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerDictionary.GetEnumerator();
        }
    }
}

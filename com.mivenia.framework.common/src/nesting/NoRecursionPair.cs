/*
 * Guards against re-entering the same ordered pair of objects. EnterFor records (a, b) in a set
 * kept per first object and reports whether the pair was new, and the context it returns removes
 * the pair again on dispose.
 */
namespace com.mivenia.framework.common.nesting
{
    using System;
    using System.Collections.Generic;

    public class NoRecursionPair<T> where T : class
    {
        public IDisposable EnterFor(T a, T b, out bool first)
        {
            // Pairs are ordered, so (a, b) and (b, a) are tracked apart.
            first = !_dictionary.ContainsKey(a) || !_dictionary[a].Contains(b);
            // Dispose the returned context to release the pair. Nested entries share one set slot,
            // so only the outermost dispose clears the pair.
            var context = first ? (IDisposable)new NoRecursionPairContext<T>(this, a, b) : new EmptyContext();
            if (!_dictionary.ContainsKey(a)) _dictionary[a] = new HashSet<T>();
            _dictionary[a].Add(b);
            return context;
        }

        /// <summary>
        /// Removing an emptied set keeps the dictionary from holding an entry for every object ever
        /// entered.
        /// </summary>
        internal void RemovePair(T a, T b)
        {
            if (!_dictionary.ContainsKey(a)) return;
            _dictionary[a].Remove(b);
            if(_dictionary[a].Count==0)_dictionary.Remove(a);
        }

        private sealed class EmptyContext : IDisposable
        {
            public void Dispose()
            {
            }
        }

        private readonly IDictionary<T, HashSet<T>> _dictionary = new Dictionary<T, HashSet<T>>();
    }

    /// <summary>
    /// Bound to one tracker and one pair. Disposing it a second time finds nothing to remove.
    /// </summary>
    class NoRecursionPairContext<T> : IDisposable where T : class
    {
        public NoRecursionPairContext(NoRecursionPair<T> instance, T a, T b)
        {
            _instance = instance;
            _a = a;
            _b = b;
        }

        public void Dispose()
        {
            _instance.RemovePair(_a, _b);
        }

        private readonly NoRecursionPair<T> _instance;
        private readonly T _a;
        private readonly T _b;
    }
}

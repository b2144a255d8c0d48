/*
 * Counts per object how many times it has been entered. An absent object counts as 0, IncrementFor
 * and DecrementFor return the new count, and an object is dropped once its count falls back to 0.
 */
namespace com.mivenia.framework.common.nesting
{
    using System.Collections.Generic;

    public class NestingLevel<T> where T : class
    {
        public int LevelFor(T obj)
        {
            int cnt;
            return _level.TryGetValue(obj, out cnt) ? cnt : 0;
        }

        public int IncrementFor(T obj)
        {
            return _level[obj] = LevelFor(obj) + 1;
        }

        public int DecrementFor(T obj)
        {
            var rest = LevelFor(obj) - 1;
            _level[obj] = rest;
            if (rest == 0) _level.Remove(obj);
            return rest;
        }

        private readonly IDictionary<T, int> _level = new Dictionary<T, int>();
    }
}

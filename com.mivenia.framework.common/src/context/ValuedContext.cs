/*
 * Attaches a stack of values to each object and name pair in a static registry, one registry per
 * value type. Create pushes a value, Exists peeks at the top without removing it, and Dispose
 * pops, so the innermost active definition wins and the outer value returns when it ends.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.framework.common.context
{
    public class ValuedContext<TVal> : IDisposable
    {
        /// <summary>
        /// Keys use the objects' own Equals and GetHashCode, so equal objects share contexts.
        /// </summary>
        private static readonly IDictionary<object, IDictionary<string, Stack<TVal>>> All = new Dictionary<object, IDictionary<string, Stack<TVal>>>();

        private readonly object _item;
        private readonly string _name;

        private ValuedContext(object item, string name, TVal val)
        {
            _item = item;
            _name = name;

            if (!All.ContainsKey(item))
            {
                All[item] = new Dictionary<string, Stack<TVal>>();
            }

            if (!All[item].ContainsKey(name))
            {
                All[item][name] = new Stack<TVal>();
            }

            All[item][name].Push(val);
        }

        public static IDisposable Create(object item, string name, TVal val)
        {
            return new ValuedContext<TVal>(item, name, val);
        }

        public static bool Exists(object item, string name, out TVal val)
        {
            // val stays default(TVal), 0 or null, whenever false is returned.
            val = default(TVal);

            if (!All.ContainsKey(item) || !All[item].ContainsKey(name) || All[item][name].Count == 0)
            {
                return false;
            }

            val = All[item][name].Peek();
            return true;
        }
        
        public void Dispose()
        {
            // Pops whatever is on top, so values unwind correctly only when contexts are disposed
            // in reverse creation order, as nested using blocks do.
            All[_item][_name].Pop();
        }
    }
}

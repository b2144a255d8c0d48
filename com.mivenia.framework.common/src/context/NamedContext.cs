/*
 * Tracks, per object and name, how many contexts are open. Each Create increments a counter in a
 * static registry and each Dispose decrements it, so nested using blocks keep a name active until
 * the outermost ends; e.g. two Creates and one Dispose leave a count of 1, and Exists stays true.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.framework.common.context
{
    public class NamedContext : IDisposable
    {
        private static readonly IDictionary<object, IDictionary<string, int>> All = new Dictionary<object, IDictionary<string, int>>();

        private readonly object _item;
        private readonly string _name;
		
        private NamedContext(object item, string name)
        {
            _item = item;
            _name = name;

			if (!All.ContainsKey(item))
			{
				All[item] = new Dictionary<string, int>();
			}

			if (!All[item].ContainsKey(name))
			{
				All[item][name] = 0;
			}

			All[item][name]++;
		}

        public static IDisposable Create(object item, string name)
        {
            return new NamedContext(item, name);
        }

        public static bool Exists(object item, string name)
        {
            return All.ContainsKey(item) && All[item].ContainsKey(name) && All[item][name] > 0;
        }

        public void Dispose()
        {
			// Entries are never removed; a closed name stays registered with count 0.
			All[_item][_name]--;
        }
	}
}

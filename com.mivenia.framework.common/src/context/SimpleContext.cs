/*
 * Counts open contexts per name in a static registry with no owning object: Define increments,
 * Dispose decrements, and InContextOf is true while the count is above zero, so nesting works as
 * with NamedContext.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.framework.common.context
{
    public class SimpleContext : IDisposable
    {
        private static readonly IDictionary<string, int> All = new Dictionary<string, int>();

        private readonly string _contextName;

        public static SimpleContext Define(string nameOfContext)
        {
            return new SimpleContext(nameOfContext);
        }

        public static bool InContextOf(string name)
        {
            return All.ContainsKey(name) && All[name] > 0;
        }

        private SimpleContext(string name)
        {
            _contextName = name;

			if (!All.ContainsKey(name))
			{
				All[name] = 1;
				return;
			}
			All[name]++;
		}

        public void Dispose()
        {
			// The entry stays at zero afterwards, so a later Define takes the increment path.
			All[_contextName]--;
        }
    }
}

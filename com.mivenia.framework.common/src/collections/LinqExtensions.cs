/*
 * Extension helpers over sequences: position lookup, dropping null references, and a full-walk
 * item count, each enumerating the given sequence directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.framework.common.collections
{
    public static class LinqExtensions
    {
        public static int IndexOf<T>(this IEnumerable<T> enumerable, T lookup)
        {
            var index = 0;
            foreach (var item in enumerable)
            {
                if (lookup.Equals(item))
                {
                    return index;
                }

                index++;
            }
            // Reached only when no item matched, including on an empty sequence; e.g. looking up 7
            // in {3, 5} returns -1.
            return -1;
        }

        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> enumerable) where T : class
        {
            return enumerable.Where(item => item != null);
        }

	    /// <summary>
	    /// Counts by walking the enumerator to the end, exactly as EnumeratorHelper.Count does.
	    /// </summary>
	    public static int CountAll<T>(this IEnumerable<T> enumerable)
	    {
		    int nrOf = 0;
		    using (var enumerator = enumerable.GetEnumerator())
		    {
			    while (enumerator.MoveNext()) nrOf++;
		    }
		    return nrOf;
	    }
    }
}

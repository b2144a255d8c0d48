/*
 * Counts a sequence's items by stepping its enumerator to the end and disposing it afterwards, so
 * the whole sequence is walked every time.
 */
using System.Collections.Generic;

namespace com.mivenia.framework.common.collections
{
    public static class EnumeratorHelper
    {
        public static int Count<T>(IEnumerable<T> enumerable)
        {
            int count = 0;
            using (var enumerator = enumerable.GetEnumerator())
            {
                while (enumerator.MoveNext()) count++;
            }
            return count;
        }
    }
}

/*
 * Binds int values to an object under a name through ValuedContext<int>, whose stacks are kept
 * apart from those of other value types.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public static class IntContextHelper
    {
        public static bool InContextOf(this object item, string name, out int val)
        {
            return ValuedContext<int>.Exists(item, name, out val);
        }

	    /// <summary>
	    /// Checks presence only; the found value is discarded.
	    /// </summary>
	    public static bool InContextOfAnyInt(this object item, string name)
	    {
		    int val;
		    return ValuedContext<int>.Exists(item, name, out val);
	    }

		public static IDisposable DefineContext(this object item, string name, int val)
        {
            return ValuedContext<int>.Create(item, name, val);
        }
    }
}

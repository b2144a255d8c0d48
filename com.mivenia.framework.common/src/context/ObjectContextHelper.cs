/*
 * Binds arbitrary values to an object under a name via ValuedContext<object>; values set through
 * the typed helpers are not visible here.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public static class ObjectContextHelper
    {
        public static bool InContextOf(this object item, string name, out object val)
        {
            return ValuedContext<object>.Exists(item, name, out val);
        }

        public static IDisposable DefineContext(this object item, string name, object val)
        {
            return ValuedContext<object>.Create(item, name, val);
        }
    }
}

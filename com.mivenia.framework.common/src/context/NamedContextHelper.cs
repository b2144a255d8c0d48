/*
 * Name-only context flags for any object, forwarding to NamedContext without carrying a value.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public static class NamedContextHelper
    {
        public static bool InContextOf(this object item, string name)
        {
            return NamedContext.Exists(item, name);
        }

        public static IDisposable DefineContext(this object item, string name)
        {
            return NamedContext.Create(item, name);
        }
    }
}

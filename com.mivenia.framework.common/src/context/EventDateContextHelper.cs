/*
 * Binds EventDate values to an object under a name, and reads back the innermost one, by
 * delegating to ValuedContext<EventDate>.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public static class EventDateContextHelper
    {
        public static bool InContextOf(this object item, string name, out EventDate val)
        {
            return ValuedContext<EventDate>.Exists(item, name, out val);
        }

        public static IDisposable DefineContext(this object item, string name, EventDate val)
        {
            return ValuedContext<EventDate>.Create(item, name, val);
        }
    }
}

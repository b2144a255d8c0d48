/*
 * Writes numbered debug lines to the console, prefixed with the runtime type name of the passed
 * instance. The two-argument overload always writes; the named overload writes only when
 * NameFilter is empty or equals the given name.
 */
using System;

namespace com.mivenia.framework.common.debugging
{
    public static class ConsoleLogger
    {
        /// <summary>
        /// Shared by both overloads and advanced only when a line is written, so filtered messages
        /// leave no gap; e.g. "(4) Foo&lt;bar&gt;: msg".
        /// </summary>
        private static int _msgNr = 1;

		// used to have advanced output filtering of multiple changers
		public static string NameFilter = string.Empty;

        public static void Log(object instance, string message)
        {
            Console.WriteLine("(" + _msgNr++ + ") " + instance.GetType().Name + ": " + message );
        }

        public static void Log(object instance, string name, string message)
        {
	        if (!string.IsNullOrEmpty(NameFilter) && name != NameFilter)
	        {
		        // skip logging
		        return;
	        }
	        Console.WriteLine("(" + _msgNr++ + ") " + instance.GetType().Name + "<" + name + ">: " + message  );
        }
    }
}

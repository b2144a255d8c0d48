namespace com.mivenia.framework.common.logging
{
    using System;

    /// <summary>
    /// Turns off the "com.mivenia" logger, or limits it to errors, until disposed. Tracing and
    /// events are also off in that time.
    /// </summary>
    public class NoLogContext : IDisposable
    {
        public static void CancelRestore(string loggername, string level)
        {
            // A level set during silencing is applied on dispose in place of the saved one, so it
            // is not lost.
            if (loggername == "com.mivenia") _restoreLevel = level;
        }

        public static NoLogContext Silence()
        {
            return new NoLogContext(false);
        }

        public static NoLogContext ErrorsOnly()
        {
            return new NoLogContext(true);
        }

        private NoLogContext(bool logErrors)
        {
            _isTraceEnabled = LogManager.IsTraceEnabled;
            LogManager.IsTraceEnabled = false;
            LogManager.EventsDisabled = true;
            _currentLoggerLevel = LogManager.GetLoggerLevel("com.mivenia");
            LogManager.ConfigureLogger("com.mivenia", logErrors ? "Error" : "Off");
            // Silencing itself passes through CancelRestore; only a level set later is kept.
            _restoreLevel = string.Empty;
        }

        public void Dispose()
        {
            LogManager.EventsDisabled = false;
            LogManager.IsTraceEnabled = _isTraceEnabled;
            // The restore level is static and is cleared after one use. Nested contexts share it.
            // A logger that had no level of its own gets none ("-"); an empty level would turn it off.
            if (string.IsNullOrEmpty(_restoreLevel)) LogManager.ConfigureLogger("com.mivenia", string.IsNullOrEmpty(_currentLoggerLevel) ? "-" : _currentLoggerLevel);
            else LogManager.ConfigureLogger("com.mivenia", _restoreLevel);
            // Cleared so that a level set through CancelRestore is applied by only one dispose.
            _restoreLevel = string.Empty;
        }

        private readonly bool _isTraceEnabled;
        private readonly string _currentLoggerLevel;
        private static string _restoreLevel = string.Empty;
    }
}

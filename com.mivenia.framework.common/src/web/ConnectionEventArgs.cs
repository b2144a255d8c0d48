using System;

namespace com.mivenia.framework.common.web
{
    /// <summary>
    /// Filled in by ConnectionChecker just before the event is raised.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public bool IsConnected { get; internal set; }
        public bool IsInternetAvailable { get; internal set; }
    }
}

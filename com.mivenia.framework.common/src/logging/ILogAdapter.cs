/*
 * Defines a logging facade with plain and format-string calls for the debug, info, warning and
 * error levels, and exposes the underlying log4net ILog.
 */
using log4net;

namespace com.mivenia.framework.common.logging
{
    public interface ILogAdapter
    {
        void Debug(object message);
        void DebugFormat(string format, params object[] parameters);

        void Info(object message);
        void InfoFormat(string format, params object[] parameters);

        void Warn(object message);
        void WarnFormat(string format, params object[] parameters);

        void Error(object message);
        void ErrorFormat(string format, params object[] parameters);

        /// <summary>
        /// Gives callers direct access to the wrapped log4net logger.
        /// </summary>
        ILog Logger { get; }
    }
}

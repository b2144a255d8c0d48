/*
 * Wraps an ILog and passes every logging call straight to it, adding no filtering or formatting of
 * its own. ILogAdapter users therefore log through the wrapped logger, and Logger hands out that
 * same instance.
 */
namespace com.mivenia.framework.common.logging
{
    public class LogAdapter : ILogAdapter
    {
        private readonly ILog _logger;

        /// <summary>
        /// The logger is kept as given. Each method calls it directly, so a null logger fails on
        /// the first call.
        /// </summary>
        public LogAdapter(ILog logger)
        {
            _logger = logger;
        }

        public ILog Logger { get { return _logger; } }

        public void Debug(object message)
        {
            _logger.Debug(message);
        }

        public void DebugFormat(string format, params object[] parameters)
        {
            _logger.DebugFormat(format, parameters);
        }

        public void Info(object message)
        {
            _logger.Info(message);
        }

        public void InfoFormat(string format, params object[] parameters)
        {
            _logger.InfoFormat(format, parameters);
        }

        public void Warn(object message)
        {
            _logger.Warn(message);
        }

        public void Error(object message)
        {
            _logger.Error(message);
        }

        public void WarnFormat(string format, params object[] parameters)
        {
            _logger.WarnFormat(format, parameters);
        }

        public void ErrorFormat(string format, params object[] parameters)
        {
            _logger.ErrorFormat(format, parameters);
        }
    }
}

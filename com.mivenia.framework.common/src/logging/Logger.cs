/*
 * Wraps a log4net ILog and adds caller location, health counting and trace output. Every logging
 * method first checks the level. It then walks the stack past its own wrapper frames, stores the
 * caller's class, method, file and line in fields, and hands the message to log4net. The
 * LocatingLogger.Created handler copies those fields and LogManager's indentation into events for
 * the matching logger name. Info, Warn, Error and Fatal also update LogManager's counters, and the
 * Format methods turn bad format strings into logged error text instead of throwing.
 */
using log4net.Core;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Globalization;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace com.mivenia.framework.common.logging
{
    public class Logger : ILog, System.IDisposable
    {

        #region Private Const

        /// <summary>
        /// Stands for any part of the caller location that could not be found.
        /// </summary>
        private const string Na = "?";


        /// <summary>
        /// Full names as GetCallerLocation builds them from ReflectedType.FullName, a dot and the
        /// method name. Nested types use "+", and a constructor gives ".ctor", so the Tracer
        /// constructor becomes "...LogManager+Tracer..ctor". If these methods are renamed, the
        /// constants must follow, or the wrapper frame is recorded as the caller.
        /// </summary>
        private const string LocalMethodDebug = "com.mivenia.framework.common.logging.Logger.Debug";
        private const string LocalMethodInfo = "com.mivenia.framework.common.logging.Logger.Info";
        private const string LocalMethodWarn = "com.mivenia.framework.common.logging.Logger.Warn";
        private const string LocalMethodError = "com.mivenia.framework.common.logging.Logger.Error";
        private const string LocalMethodFatal = "com.mivenia.framework.common.logging.Logger.Fatal";
        private const string LocalMethodTrace = "com.mivenia.framework.common.logging.Logger.Trace";
        private const string LocalMethodGetcallerlocation = "com.mivenia.framework.common.logging.Logger.GetCallerLocation";
        private const string LocalMethodCtor = "com.mivenia.framework.common.logging.LogManager+Tracer..ctor";
        private const string LocalMethodDispose = "com.mivenia.framework.common.logging.LogManager+Tracer.Dispose";
        private const string LocalMethodGettracer = "com.mivenia.framework.common.logging.LogManager.GetTracer";


        #endregion

        #region Private Variables

        /// <summary>
        /// The caller location is kept in fields between GetCallerLocation and the
        /// LocatingLogger.Created callback, so one Logger instance is not safe to log from several
        /// threads at once.
        /// </summary>
        private string _className = Na;
        private string _fileName = Na;
        private string _lineNumber = Na;
        private string _methodName = Na;

        /// <summary>
        /// The log4net logger that receives the messages. Its name is matched against incoming
        /// events.
        /// </summary>
        private readonly log4net.ILog _log;


        #endregion

        #region CTor

        /// <summary>
        /// Every Logger subscribes to the static LocatingLogger.Created event. Without Dispose the
        /// subscription keeps this instance alive for the life of the process.
        /// </summary>
        public Logger(log4net.ILog logger) { 
            _log = logger;
            LocatingLogger.Created += LoggingEventCreated;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ignores the result, so a failed lookup still logs, using whatever location the fields
        /// hold.
        /// </summary>
        private void GetCallerLocation(string caller)
        {
            GetCallerLocation(caller, null, null, null);
        }

        /// <summary>
        /// The walk starts one frame above this method and skips every frame whose name is in the
        /// list or is GetCallerLocation itself. When the stack runs out, it returns false and
        /// leaves the fields from the previous call.
        /// </summary>
        private bool GetCallerLocation(string caller, string caller2, string caller3, string caller4)
        {
            try
            {
                int frameCount = 0;
                StackFrame callerFrame;
                System.Reflection.MethodBase callerMethod;
                bool isLoggerFrame;
                bool onlyOneCaller = (caller2 == null && caller3 == null && caller4 == null);
                do
                {
                    // File and line come only from debug symbols. Without them the file is null
                    // and the line becomes "0".
                    callerFrame = new StackFrame(++frameCount, true);
                    callerMethod = callerFrame.GetMethod();
                    if (callerMethod == null)
                    {
                        return false;
                    }



                    // A method with no ReflectedType gives an empty class part, so its combined
                    // name starts with a dot.
                    string callerClass = callerMethod.ReflectedType != null ? callerMethod.ReflectedType.FullName : string.Empty;
                    string callerCombined = string.Format("{0}.{1}", callerClass, callerMethod.Name);
                    // Say Debug is called from Foo.Run. Frame 1 is the one-argument
                    // GetCallerLocation and frame 2 is Logger.Debug; both match and are skipped.
                    // Frame 3, Foo.Run, ends the loop. For Trace the frames of Trace, the Tracer
                    // constructor and both GetTracer overloads are skipped.
                    isLoggerFrame = onlyOneCaller
                        ? (callerCombined == caller || callerCombined == LocalMethodGetcallerlocation)
                        : (callerCombined == caller || callerCombined == caller2 || callerCombined == caller3 || callerCombined == caller4 || callerCombined == LocalMethodGetcallerlocation);
                } while (isLoggerFrame);

                _methodName = callerMethod.Name;
                _fileName = Path.GetFileName(callerFrame.GetFileName());
                _lineNumber = callerFrame.GetFileLineNumber().ToString(NumberFormatInfo.InvariantInfo);

                // With no DeclaringType, _className keeps the value from the previous call.
                if (callerMethod.DeclaringType != null)
                {
                    _className = callerMethod.DeclaringType.FullName;
                }

                return true;
            }
            catch (Exception)
            {
                // Any reflection failure resets all four parts to "?" so no stale location is
                // reported.
                _className = Na;
                _fileName = Na;
                _lineNumber = Na;
                _methodName = Na;
                return false;
            }
        }


        #endregion

        #region Logging Event Handler

        /// <summary>
        /// Every live Logger receives every event. Only an instance whose wrapped logger name
        /// equals the event's logger name sets the location and indentation.
        /// </summary>
        private void LoggingEventCreated(ISetLocationInformation iSetter)
        {
            if (_log.Logger.Name.Equals(iSetter.LoggerName))
            {
                iSetter.LocationInformation = new LocationInfo(_className, _methodName, _fileName,_lineNumber);
                iSetter.Indentation = LogManager.Indentation;
            }
        }
        #endregion


        //Is XXXX Enabled?
        #region Implementation Of ILog
        public bool IsDebugEnabled
        {
            get { return _log.IsDebugEnabled; }
        }
        public bool IsErrorEnabled
        {
            get { return _log.IsErrorEnabled; }
        }
        public bool IsFatalEnabled
        {
            get { return _log.IsFatalEnabled; }
        }
        public bool IsInfoEnabled
        {
            get { return _log.IsInfoEnabled; }
        }
        public bool IsWarnEnabled
        {
            get { return _log.IsWarnEnabled; }
        }

        /// <summary>
        /// Comes from the global switch in LogManager, not from this logger's level.
        /// </summary>
        public bool IsTraceEnabled { get { return LogManager.IsTraceEnabled; } }
        #endregion


        #region XXX

        /// <summary>
        /// Needs both the trace switch and Debug enabled, and writes at Debug level. It writes
        /// nothing when no caller frame is found, and it changes no counter.
        /// </summary>
        public void Trace(object traceSign)
        {
            if (!IsTraceEnabled || !IsDebugEnabled) return;
            if (GetCallerLocation(LocalMethodTrace, LocalMethodCtor, LocalMethodDispose, LocalMethodGettracer))
            {
                _log.Debug(traceSign);
            }
        }
        /// <summary>
        /// Debug output updates none of LogManager's counters.
        /// </summary>
        public void Debug(object message)
        {
            if (!IsDebugEnabled) return;
            GetCallerLocation(LocalMethodDebug);
            _log.Debug(message);
        }
        public void Debug(object message, Exception exception)
        {
            if (!IsDebugEnabled) return;
            GetCallerLocation(LocalMethodDebug);
            _log.Debug(message,exception);
        }
        public void DebugFormat(string format, params object[] parameters)
        {
            if (!IsDebugEnabled) return;
            GetCallerLocation(LocalMethodDebug + "Format");
            string message;
            // An empty format logs this fixed text. For "{0} {1}" with one argument, the
            // FormatException is caught and its message logged instead.
            if (string.IsNullOrEmpty(format))
            {
                message = "Error: DebugFormat(string format, params object[] parameters): --> format is null or empty!";
            }
            else
            {
                try
                {
                    message = string.Format(format, parameters);
                }
                catch (Exception ex)
                {
                    message = "Error: DebugFormat(string format, params object[] parameters): --> throws " + ex.Message;
                }
            }
            _log.Debug(message);
        }

        public void Error(object message)
        {
            if (!IsErrorEnabled) return;
            GetCallerLocation(LocalMethodError);
            _log.Error(message);
            // The original object is counted and its ToString becomes LastError, not the exception
            // text.
            LogManager.AddError(message);
        }
        public void Error(object message, Exception exception)
        {
            if (!IsErrorEnabled) return;
            GetCallerLocation(LocalMethodError);
            _log.Error(message,exception);
            LogManager.AddError(message);
        }
        public void ErrorFormat(string format, params object[] parameters)
        {
            if (!IsErrorEnabled) return;
            // The *Format methods pass their own full name as the frame to skip, besides
            // GetCallerLocation's own frame, so the recorded location is their caller.
            GetCallerLocation(LocalMethodError + "Format");
            string message;
            if (string.IsNullOrEmpty(format))
            {
                message = "Error: ErrorFormat(string format, params object[] parameters): --> format is null or empty!";
            }
            else
            {
                try
                {
                    message = string.Format(format, parameters);
                }
                catch (Exception ex)
                {
                    message = "Error: ErrorFormat(string format, params object[] parameters): --> throws " + ex.Message;
                }
            }
            _log.Error(message);
            LogManager.AddError(message);
        }

        /// <summary>
        /// Fatal messages raise the error count, the same as Error.
        /// </summary>
        public void Fatal(object message)
        {
            if (!IsFatalEnabled) return;
            GetCallerLocation(LocalMethodFatal);
            _log.Fatal(message);
            LogManager.AddError(message);
        }
        public void Fatal(object message, Exception exception)
        {
            if (!IsFatalEnabled) return;
            GetCallerLocation(LocalMethodFatal);
            _log.Fatal(message,exception);
            LogManager.AddError(message);
        }
        public void FatalFormat(string format, params object[] parameters)
        {
            if (!IsFatalEnabled) return;
            GetCallerLocation(LocalMethodFatal + "Format");
            string message;
            if (string.IsNullOrEmpty(format))
            {
                message = "Error: FatalFormat(string format, params object[] parameters): --> format is null or empty!";
            }
            else
            {
                try
                {
                    message = string.Format(format, parameters);
                }
                catch (Exception ex)
                {
                    message = "Error: FatalFormat(string format, params object[] parameters): --> throws " + ex.Message;
                }
            }
            _log.Fatal(message);
            LogManager.AddError(message);
        }

        /// <summary>
        /// Raises CountInfos and sets LastInfo, and can therefore trigger HealthChanged.
        /// </summary>
        public void Info(object message)
        {
            if (!IsInfoEnabled) return;
            GetCallerLocation(LocalMethodInfo);
            _log.Info(message);
            LogManager.AddInfo(message);
        }
        public void Info(object message, Exception exception)
        {
            if (!IsInfoEnabled) return;
            GetCallerLocation(LocalMethodInfo);
            _log.Info(message,exception);
            LogManager.AddInfo(message);
        }
        public void InfoFormat(string format, params object[] parameters)
        {
            if (!IsInfoEnabled) return;
            GetCallerLocation(LocalMethodInfo + "Format");
            string message;
            if (string.IsNullOrEmpty(format))
            {
                message = "Error: InfoFormat(string format, params object[] parameters): --> format is null or empty!";
            }
            else
            {
                try
                {
                    message = string.Format(format, parameters);
                }
                catch (Exception ex)
                {
                    message = "Error: InfoFormat(string format, params object[] parameters): --> throws " + ex.Message;
                }
            }
            _log.Info(message);
            LogManager.AddInfo(message);
        }

        /// <summary>
        /// Raises CountWarnings and sets LastWarning.
        /// </summary>
        public void Warn(object message)
        {
            if (!IsWarnEnabled) return;
            GetCallerLocation(LocalMethodWarn);
            _log.Warn(message);
            LogManager.AddWarning(message);
        }
        public void Warn(object message, Exception exception)
        {
            if (!IsWarnEnabled) return;
            GetCallerLocation(LocalMethodWarn);
            _log.Warn(message,exception);
            LogManager.AddWarning(message);
        }
        public void WarnFormat(string format, params object[] parameters)
        {
            if (!IsWarnEnabled) return;
            GetCallerLocation(LocalMethodWarn + "Format");
            string message;
            if (string.IsNullOrEmpty(format))
            {
                message = "Error: WarnFormat(string format, params object[] parameters): --> format is null or empty!";
            }
            else
            {
                try
                {
                    message = string.Format(format, parameters);
                }
                catch (Exception ex)
                {
                    message = "Error: WarnFormat(string format, params object[] parameters): --> throws " + ex.Message;
                }
            }
            _log.Warn(message);
            LogManager.AddWarning(message);
        }
        #endregion


        #region Format overloads of log4net's ILog

        /// <summary>
        /// Exposes the wrapped log4net logger to log4net's wrapper interfaces.
        /// </summary>
        log4net.Core.ILogger ILoggerWrapper.Logger { get { return _log.Logger; } }

        /// <summary>
        /// These overloads share the name of the params method, so GetCallerLocation skips both
        /// frames and still records the real caller.
        /// </summary>
        public void DebugFormat(string format, object arg0) { DebugFormat(format, new[] { arg0 }); }
        public void DebugFormat(string format, object arg0, object arg1) { DebugFormat(format, new[] { arg0, arg1 }); }
        public void DebugFormat(string format, object arg0, object arg1, object arg2) { DebugFormat(format, new[] { arg0, arg1, arg2 }); }
        /// <summary>
        /// The provider is not used; formatting falls back to string.Format with the current
        /// culture.
        /// </summary>
        public void DebugFormat(IFormatProvider provider, string format, params object[] args) { DebugFormat(format, args); }
        public void InfoFormat(string format, object arg0) { InfoFormat(format, new[] { arg0 }); }
        public void InfoFormat(string format, object arg0, object arg1) { InfoFormat(format, new[] { arg0, arg1 }); }
        public void InfoFormat(string format, object arg0, object arg1, object arg2) { InfoFormat(format, new[] { arg0, arg1, arg2 }); }
        public void InfoFormat(IFormatProvider provider, string format, params object[] args) { InfoFormat(format, args); }
        public void WarnFormat(string format, object arg0) { WarnFormat(format, new[] { arg0 }); }
        public void WarnFormat(string format, object arg0, object arg1) { WarnFormat(format, new[] { arg0, arg1 }); }
        public void WarnFormat(string format, object arg0, object arg1, object arg2) { WarnFormat(format, new[] { arg0, arg1, arg2 }); }
        public void WarnFormat(IFormatProvider provider, string format, params object[] args) { WarnFormat(format, args); }
        public void ErrorFormat(string format, object arg0) { ErrorFormat(format, new[] { arg0 }); }
        public void ErrorFormat(string format, object arg0, object arg1) { ErrorFormat(format, new[] { arg0, arg1 }); }
        public void ErrorFormat(string format, object arg0, object arg1, object arg2) { ErrorFormat(format, new[] { arg0, arg1, arg2 }); }
        public void ErrorFormat(IFormatProvider provider, string format, params object[] args) { ErrorFormat(format, args); }
        public void FatalFormat(string format, object arg0) { FatalFormat(format, new[] { arg0 }); }
        public void FatalFormat(string format, object arg0, object arg1) { FatalFormat(format, new[] { arg0, arg1 }); }
        public void FatalFormat(string format, object arg0, object arg1, object arg2) { FatalFormat(format, new[] { arg0, arg1, arg2 }); }
        public void FatalFormat(IFormatProvider provider, string format, params object[] args) { FatalFormat(format, args); }

        #endregion

        #region Dispose
        /// <summary>
        /// Ends the subscription so the instance can be collected. Logging still works afterwards,
        /// but this instance no longer sets location or indentation on events.
        /// </summary>
        public void Dispose()
        {
            LocatingLogger.Created -= LoggingEventCreated;
        }
        #endregion
    }
}

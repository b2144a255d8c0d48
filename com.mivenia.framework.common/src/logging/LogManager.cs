/*
 * Static front end over log4net that the rest of the program logs through. Configure stores the
 * base folder, points the settings file there, and attaches four file appenders (debug, info,
 * warn, error) to the root logger; the appender files live in a per-executable folder under the
 * temp path. The static constructor installs LocatingLogger.Factory, and GetLogger hands out
 * Logger wrappers that feed caller location and Tracer indentation back into each event. Info,
 * warning and error counts and the last messages are kept here and reported through HealthChanged.
 * A trace switch can be mirrored in the registry, and per-logger levels set through
 * ConfigureLogger are kept in LogSettings and saved as "name|level" lines.
 */
using log4net.Appender;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// Hilfsklasse für das Logging der mivenia Famile (http://logging.apache.org/log4net/index.html).
    /// </summary>
    public static class LogManager
    {

        #region Delegates and Enums
        /// <summary>
        /// isSizeWarning and isSizeError are true when any checked log file exceeds
        /// LogFileSizeForWarning or LogFileSizeForError.
        /// </summary>
        public delegate void TraceEnabledChangedEvent(bool isTraceEnabled, bool isSizeWarning, bool isSizeError);
        /// <summary>
        /// Receives the current totals after every change to the counters, including resets by the
        /// Clear methods.
        /// </summary>
        public delegate void HealthChangedEvent(int countInformations, int countWarnings, int countErrors);
        /// <summary>
        /// LogSettings.Read maps the level text of each stored line onto these values. Any
        /// unrecognised text becomes Debug.
        /// </summary>
        public enum StandardLogLevels
        {
            Off= 0,
            Error = 1,
            Warn = 2,
            Info = 3,
            Debug = 4
        }
        /// <summary>
        /// Selects the file for GetFileSize. Trace means debug.log, and MiveniaTrace means the
        /// trace file path read from the registry.
        /// </summary>
        public enum Logfiles
        {
            Information =  0,
            Warning = 1,
            Error = 2,
            Trace = 3,
            MiveniaTrace = 4
        }
        #endregion

        /// <summary>
        /// Keeps a map from logger name to level text and persists it as one "name|level" line per
        /// entry.
        /// </summary>
        public class LogSettings
        {
            /// <summary>
            /// Created through the outer GetLogger, so this is a wrapping Logger, and its Info
            /// messages also raise the info count.
            /// </summary>
            private static readonly ILog Logger =  LogManager.GetLogger(typeof(LogSettings)); 
            private readonly Dictionary<string, string> _logSettings = new Dictionary<string, string>();

            public LogSettings() { }
            /// <summary>
            /// Static, so every instance shares one path. Until LogsettingsPath is set, it is a new
            /// empty file made by Path.GetTempFileName.
            /// </summary>
            private static string _fileName = Path.GetTempFileName();
            /// <summary>
            /// Write-only. A value of "C:\data" gives "C:\data\logsettings".
            /// </summary>
            public static string LogsettingsPath { set { _fileName = Path.Combine(value, "logsettings"); } }
            public bool IsStandardConfiguration { get; private set; }
            public string LogSettingsFileName { get { return _fileName;  } }
            public StandardLogLevels LastLevel { get; private set; }

            public void Configure(string logger, string setting)
            {
                // A later call for the same logger replaces the earlier level, so each name
                // appears at most once.
                _logSettings[logger] = setting;
            }

            public void Write()
            {
               
                // The StreamWriter replaces the file's contents, so names that are no longer in
                // the map disappear from disk.
                using (TextWriter tw = new StreamWriter(LogSettingsFileName))
                {
                    int count = 0;
                    foreach (var setting in _logSettings.Keys)
                    {

                        // Blank levels are skipped. ConfigureLogger stores "" for the level "-",
                        // so a logger reset that way is not saved.
                        if (!string.IsNullOrEmpty(_logSettings[setting].Trim()))
                        {
                            count++;
                            tw.WriteLine(setting + "|" + _logSettings[setting]);
                        }
                    }
                    Logger.Info("Anzahl geschriebener Einstellungen: " + count);
                }
            }

            public void Clear()
            {
                _logSettings.Clear();
            }

            /// <summary>
            /// Clears the loaded settings, then applies every line of the file through
            /// ConfigureLogger. A line without '|' throws IndexOutOfRangeException. A level that is
            /// not Off, ERROR, WARN or INFO is reported as Debug in LastLevel but is still passed
            /// on unchanged. Exactly one line for "com.mivenia" marks the standard configuration,
            /// and LastLevel then gives its level.
            /// </summary>
            public void Read()
            {
                // GetTracer returns null when tracing is off; a using block on null is allowed and
                // does nothing on exit.
                using (LogManager.GetTracer(Logger))
                {
                    _logSettings.Clear();
                    IsStandardConfiguration = false;
                    string lastDir = "";
                    int count = 0;
                    if (File.Exists(LogSettingsFileName))
                    {
                        // FileShare.ReadWrite lets the read succeed while another handle has the
                        // file open for writing. The file is decoded with the system default
                        // encoding.
                        using (StreamReader r = new StreamReader(new FileStream(LogSettingsFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                        {
                            string line;
                            while ((line = r.ReadLine()) != null)
                            {
                                count++;
                                string[] splitted = line.Split('|');
                                // Only the name from the last line survives the loop, and it
                                // matters only for the single-line check below.
                                lastDir = splitted[0];
                                switch (splitted[1])
                                {
                                    case "Off":
                                        LastLevel = StandardLogLevels.Off;
                                        break;
                                    case "ERROR":
                                        LastLevel = StandardLogLevels.Error;
                                        break;
                                    case "WARN":
                                        LastLevel = StandardLogLevels.Warn;
                                        break;
                                    case "INFO":
                                        LastLevel = StandardLogLevels.Info;
                                        break;
                                    default:
                                        LastLevel = StandardLogLevels.Debug;
                                        break;
                                }
                                Logger.Debug("Configuring: " + splitted[0] + " as " + splitted[1]);
                                // When this instance is LogManager's static Settings,
                                // ConfigureLogger stores each pair again in the map cleared above.
                                // A later Write then saves what was read.
                                LogManager.ConfigureLogger(splitted[0], splitted[1]);
                            }
                        }
                    }
                    if (count == 1 && lastDir == "com.mivenia")
                    {
                        IsStandardConfiguration = true;
                    }
                    Logger.Info("Anzahl geleseneer Einstellungen: " + count);
                }
            }
        }


        #region Private Const and Static Fields
        /// <summary>
        /// The one LogSettings instance used by ConfigureLogger, ReadLogSettings, StoreLogSettings
        /// and ClearLogsettingsFile.
        /// </summary>
        private static readonly LogSettings Settings = new LogSettings();
        /// <summary>
        /// _tracingInRegistryFound becomes true in ReadLogSettings when the registry holds a
        /// non-empty trace switch. It gates the registry write in IsTraceEnabled and the lookup in
        /// MiveniaTraceFile.
        /// </summary>
        private static bool _tracingInRegistryFound, _bTraceEnabled, _eventsDisabled;
        
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds both the trace switch value and the trace file
        /// path value.
        /// </summary>
        private const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
        private const string MiveniaShowTraceKey = "ShowTrace";
        private const string MiveniaTraceFilePathKey = "TraceFile";
        
        #endregion

        #region Public Events
        public static event TraceEnabledChangedEvent TraceEnabledChanged;
        public static event HealthChangedEvent HealthChanged;
        #endregion

        #region Public Methods
        /// <summary>
        /// Handlers run synchronously on the thread that changed a counter. Nothing is raised while
        /// EventsDisabled is true.
        /// </summary>
        private static void OnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            if (HealthChanged != null && !EventsDisabled)
            {
                HealthChanged(countInformations, countWarnings, countErrors);
            }
        }
        /// <summary>
        /// File sizes are read only when a handler exists and events are enabled. The flags are
        /// ORed across all five files: if only info.log is 6,000,000 bytes, isSizeWarning is true
        /// and isSizeError is false.
        /// </summary>
        private static void OnTraceEnabledChanged(bool isTraceEnabled)
        {
            if (TraceEnabledChanged != null && !EventsDisabled)
            {
                bool tooBigLogfiles = false, veryBigLogfiles = false;
                CheckSize(DebugFile, ref tooBigLogfiles, ref veryBigLogfiles);
                CheckSize(ErrorFile, ref tooBigLogfiles, ref veryBigLogfiles);
                CheckSize(WarningFile, ref tooBigLogfiles, ref veryBigLogfiles);
                CheckSize(InfoFile, ref tooBigLogfiles, ref veryBigLogfiles);
                CheckSize(MiveniaTraceFile, ref tooBigLogfiles, ref veryBigLogfiles);

                TraceEnabledChanged(isTraceEnabled, tooBigLogfiles, veryBigLogfiles);
            }
        }

        /// <summary>
        /// Raises TraceEnabledChanged with the unchanged trace flag, which gives subscribers fresh
        /// file-size flags.
        /// </summary>
        public static void CheckLogfiles()
        {
            OnTraceEnabledChanged(_bTraceEnabled);
        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Every read rebuilds the path and creates the folder if missing. For a domain named
        /// "App.exe" it gives the temp path plus "App"; an empty name falls back to the fixed
        /// folder name below.
        /// </summary>
        public static string LoggerPath
        {
            get
            {
                string executableName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);

                if (string.IsNullOrEmpty(executableName))
                {
                    executableName = "pixafemodule";
                }

                string loggerPath = Path.Combine(Path.GetTempPath(), executableName);

                if (!Directory.Exists(loggerPath))
                {
                    Directory.CreateDirectory(loggerPath);
                }

                return loggerPath;
            }
        }

        /// <summary>
        /// The setter raises TraceEnabledChanged even when the value does not change. It writes
        /// "ja" or "nein" back only if ReadLogSettings found the switch earlier, and registry
        /// failures are ignored.
        /// </summary>
        public static bool IsTraceEnabled
        {
            get
            {
                return _bTraceEnabled;
            }
            set
            {
                _bTraceEnabled = value;
                OnTraceEnabledChanged(value);
                if (_tracingInRegistryFound)
                {
                    try
                    {
                        using (RegistryKey registry = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                        {
                            if (registry != null) registry.SetValue(MiveniaShowTraceKey, value?"ja":"nein");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Holds one space per Tracer that has not yet been disposed. Logger copies it into each
        /// event it locates.
        /// </summary>
        public static string Indentation
        {
            get
            {
                return _indentString;
            }
        }
        public static string LogSettingFileName
        {
            get
            {
                return Settings.LogSettingsFileName;
            }
        }
        /// <summary>
        /// These four paths stay null until the matching Init*Appender runs, through Configure or
        /// the lazy calls in RecordInformation and LogUnhandledException. HasDebug, the Clear
        /// methods and the Save methods need them set.
        /// </summary>
        public static string DebugFile { get; private set; }
        public static string ErrorFile { get; private set; }
        public static string WarningFile { get; private set; }
        public static string InfoFile { get; private set; }
        /// <summary>
        /// The registry is read on every access. The result is null when ReadLogSettings has not
        /// found the switch or when the key is absent.
        /// </summary>
        public static string MiveniaTraceFile
        {
            get
            {
                if (_tracingInRegistryFound)
                {
                    using (RegistryKey registry = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (registry != null) return (string)(registry.GetValue(MiveniaTraceFilePathKey));
                    }
                }
                return null;
            }
        }
        public static int CountErrors { get; private set; }
        public static int CountInfos { get; private set; }
        public static int CountWarnings { get; private set; }

        /// <summary>
        /// Byte limits that CheckSize tests with a strict greater-than: 5,000,000 bytes is not yet
        /// a warning, and 5,000,001 is.
        /// </summary>
        public const long LogFileSizeForWarning = 5000000;
        public const long LogFileSizeForError = 100000000;

        /// <summary>
        /// True only when debug.log exists and holds at least one byte.
        /// </summary>
        public static bool HasDebug
        {

            get
            {
                FileInfo fileInfo = new FileInfo(DebugFile);
                return (fileInfo.Exists && fileInfo.Length > 0);
            }
        }

        public static bool IsStandardLogsettings { get; private set; }

        public static StandardLogLevels StandardLogLevel { get; private set; }

        /// <summary>
        /// Setting this back to false raises HealthChanged once with the current counts.
        /// Subscribers thus catch up on changes made while events were off. TraceEnabledChanged is
        /// not replayed.
        /// </summary>
        public static bool EventsDisabled
        {
            get { return _eventsDisabled; }
            set
            {
                _eventsDisabled = value;
                if (!value)
                {
                    OnHealthChanged(CountInfos, CountWarnings, CountErrors);
                }
            }
        }

        public static string LastError { get; private set; }
        public static string LastWarning { get; private set; }
        public static string LastInfo { get; private set; }
        /// <summary>
        /// The error text wins. The warning is returned only while LastError is null or empty, and
        /// no Clear method resets LastError.
        /// </summary>
        public static string LastIssue { get { return string.IsNullOrEmpty(LastError) ? LastWarning : LastError; } }
        /// <summary>
        /// Set by Configure. It is also the folder of the settings file and of the checkpoint file.
        /// </summary>
        public static string BaseFolder { get; private set; }

        /// <summary>
        /// Replaces a single file with two lines, a round-trip timestamp and the operation text, so
        /// it always shows only the latest step. The lock serialises writers inside this process,
        /// and every exception is swallowed, so callers never see a failure. Without Configure the
        /// file goes to the temp folder.
        /// </summary>
        public static void RecordOperationCheckpoint(string operation)
        {
            try
            {
                lock (OperationCheckpointLock)
                {
                    string logFolder = string.IsNullOrEmpty(BaseFolder) ? Path.GetTempPath() : BaseFolder;
                    Directory.CreateDirectory(logFolder);
                    string path = Path.Combine(logFolder, "database-export-last-step.log");
                    using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough))
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                    {
                        writer.WriteLine(DateTime.Now.ToString("O"));
                        writer.WriteLine(operation);
                        writer.Flush();
                        // Flush(true) also flushes the operating system's buffers, so together
                        // with WriteThrough the step is on disk before the method returns.
                        stream.Flush(true);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes straight to the info and debug appenders and bypasses logger levels and the
        /// repository threshold. The info appender's Info-only filter still applies. The appenders
        /// are created on demand if Configure has not run.
        /// </summary>
        public static void RecordInformation(Type source, string message)
        {
            if (_infoAppender == null)
            {
                InitInfoAppender();
            }
            if (_debugAppender == null)
            {
                InitDebugAppender();
            }

            // The logger name in the event is the full name of the source type, and LogManager is
            // the stack boundary for location lookup.
            LoggingEvent l = new log4net.Core.LoggingEvent(typeof(LogManager), log4net.LogManager.GetRepository(), source.FullName, log4net.Core.Level.Info, message, null);
            _infoAppender.DoAppend(l);
            _debugAppender.DoAppend(l);

            AddInfo(message);
        }

        /// <summary>
        /// Logs a Fatal event to error.log and debug.log and counts it as an error. The text is the
        /// context, ": " and the object's ToString.
        /// </summary>
        public static void LogUnhandledException(Type source, string context, object exceptionObject)
        {
            Exception exception = exceptionObject as Exception;
            string detail = context + ": " + exceptionObject;
            // For a string "boom" with context "ctx", exception is null, so the text becomes "ctx:
            // boom" followed by the handler's own stack trace.
            if (exception == null || string.IsNullOrEmpty(exception.StackTrace))
            {
                detail += Environment.NewLine + "Handler stack trace:" + Environment.NewLine + Environment.StackTrace;
            }

            LoggingEvent logging = new LoggingEvent(typeof(LogManager), log4net.LogManager.GetRepository(), source.FullName, Level.Fatal, detail, null);
            if (_errorAppender == null)
            {
                InitErrorAppender();
            }
            if (_debugAppender == null)
            {
                InitDebugAppender();
            }

            _errorAppender.DoAppend(logging);
            _debugAppender.DoAppend(logging);
            AddError(detail);
        }

        /// <summary>
        /// Calls ToString on message, so a null message throws NullReferenceException before the
        /// event is raised.
        /// </summary>
        public static void AddError(object message)
        {
            CountErrors++;
            LastError = message.ToString();
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }
        public static void AddWarning(object message)
        {
            CountWarnings++;
            LastWarning = message.ToString();
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }
        public static void AddInfo(object message)
        {
            CountInfos++;
            LastInfo = message.ToString();
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Flags are only ever set to true, never reset, which lets callers OR several files into
        /// one pair. The result is whole decimal megabytes, truncated: 5,999,999 bytes gives 5. A
        /// null, empty or missing file name gives 0 and leaves both flags unchanged.
        /// </summary>
        private static long CheckSize(string fileName, ref bool warning, ref bool error)
        {
            FileInfo file = null;
            long sizeInMegaByte = 0;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                file = new FileInfo(fileName);
            }
            if (file != null && file.Length > LogFileSizeForWarning)
            {
                warning = true;
            }
            if (file != null && file.Length > LogFileSizeForError)
            {
                error = true;
            }
            if (file != null)
            {
                sizeInMegaByte = file.Length / (1000 * 1000);
            }
            return sizeInMegaByte;
        }

        /// <summary>
        /// Indentation state: the string grows by one space per Tracer and is rebuilt from
        /// _indentLen on each decrease.
        /// </summary>
        private static string _indentString = "";
        private static int _indentLen = 0;

        private static void IncreaseIndendation()
        {
            _indentString += " ";
            _indentLen++;
        }

        private static void DecreaseIndendation()
        {
            // The length never drops below zero, so an extra Dispose leaves an empty string. With
            // length 2 ("  "), one decrease gives " ".
            if (_indentLen > 0) _indentLen--;
            _indentString = new String(' ', _indentLen);
        }

        private static FileAppender _debugAppender;
        private static FileAppender _errorAppender;
        private static FileAppender _warnAppender;
        private static FileAppender _infoAppender;

        /// <summary>
        /// The LevelRangeFilter passes only events from levelMin to levelMax, and Threshold All
        /// leaves the choice to that filter. AppendToFile false empties the file when
        /// ActivateOptions opens it, so every initialisation starts a fresh log.
        /// </summary>
        private static FileAppender AddAppender(string pathLogfile, string layoutAppender, Level levelMin, Level levelMax)
        {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy)log4net.LogManager.GetRepository()).Root;
            FileAppender appender = new FileAppender { AppendToFile = false, File = pathLogfile, Layout = new PatternLayout(layoutAppender) };
            appender.AddFilter(new LevelRangeFilter { LevelMax = levelMax, LevelMin = levelMin });
            appender.Threshold = Level.All;
            appender.ActivateOptions();
            root.AddAppender(appender);
            return appender;
        }
        /// <summary>
        /// No filter is added, so this appender receives every event that reaches the root logger
        /// at any level.
        /// </summary>
        private static FileAppender AddAppender(string pathLogfile, string layoutAppender)
        {
            log4net.Repository.Hierarchy.Logger root = ((Hierarchy)log4net.LogManager.GetRepository()).Root;
           FileAppender appender = new FileAppender { AppendToFile = false, File = pathLogfile, Layout = new PatternLayout(layoutAppender), Threshold = Level.All};
            appender.ActivateOptions();
            root.AddAppender(appender);
            return appender;
        }

        /// <summary>
        /// The file name is placed in LoggerPath, and reading LoggerPath creates that folder.
        /// </summary>
        public static string GetPrivateLogfile(string fileName)
        {
            return Path.Combine(LoggerPath, fileName);
        }

        private static void InitDebugAppender()
        {
            // The class, method, file and line fields come from the event's location information,
            // which Logger sets to the caller found by GetCallerLocation. The indentation property
            // shows the Tracer depth.
            _debugAppender = AddAppender(GetPrivateLogfile("debug.log"), "[%-5level] [%date] %property{indentation}%message [%class.%method|%file:%line]%newline");
            DebugFile = _debugAppender.File;
        }
        private static void InitInfoAppender()
        {
            // info.log accepts only Info, warn.log only Warn, and error.log Error through Fatal.
            _infoAppender = AddAppender(GetPrivateLogfile("info.log"), "%message%newline", Level.Info, Level.Info);
            InfoFile = _infoAppender.File;
        }
        private static void InitWarnAppender()
        {
            _warnAppender = AddAppender(GetPrivateLogfile("warn.log"), "%message%newline", Level.Warn, Level.Warn);
            WarningFile = _warnAppender.File;
        }
        private static void InitErrorAppender()
        {
            _errorAppender = AddAppender(GetPrivateLogfile("error.log"), "[%class.%method %file:%line \t%message%newline", Level.Error, Level.Fatal);
            ErrorFile = _errorAppender.File;
        }
        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Deleting a file that does not exist does nothing. With false, the map in memory is kept,
        /// so the next StoreLogSettings writes the same entries again.
        /// </summary>
        public static void ClearLogsettingsFile(bool clearAllSettings)
        {
            if(clearAllSettings) Settings.Clear();
            new FileInfo(LogSettingFileName).Delete();
        }

        /// <summary>
        /// The appender is closed first so that its file handle no longer blocks the delete. The
        /// new appender then starts an empty debug.log. No counter belongs to the debug file.
        /// </summary>
        public static void ClearDebug()
        {
            _debugAppender.Close();
            new FileInfo(DebugFile).Delete();
            InitDebugAppender();
        }
        /// <summary>
        /// Resets CountInfos and reports it. LastInfo keeps its old text.
        /// </summary>
        public static void ClearInfo()
        {
            _infoAppender.Close();
            new FileInfo(InfoFile).Delete();
            InitInfoAppender();
            CountInfos = 0;
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }
        public static void ClearWarning()
        {
            _warnAppender.Close();
            new FileInfo(WarningFile).Delete();
            InitWarnAppender();
            CountWarnings = 0;
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }
        public static void ClearError()
        {
            _errorAppender.Close();
            new FileInfo(ErrorFile).Delete();
            InitErrorAppender();
            CountErrors = 0;
            OnHealthChanged(CountInfos, CountWarnings, CountErrors);
        }

        /// <summary>
        /// When no trace file is known the path is null, FileInfo throws, and the catch also skips
        /// CheckLogfiles.
        /// </summary>
        public static void ClearMiveniaLogfile()
        {
            try
            {
                new FileInfo(MiveniaTraceFile).Delete();
                CheckLogfiles();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The target name is joined with a backslash, so path needs no trailing separator. Any
        /// existing copy is overwritten, and the full target path is returned.
        /// </summary>
        public static string SaveDebug(string path)
        {
            string fileName = path  + "\\dallaNor-Debug.txt";
            FileInfo sourceFile = new FileInfo(DebugFile);
            sourceFile.CopyTo(fileName,true);
            return fileName;
        }
        public static string SaveInfo(string path)
        {
            string fileName = path + "\\dallaNor-Info.txt";
            FileInfo sourceFile = new FileInfo(InfoFile);
            sourceFile.CopyTo(fileName, true);
            return fileName;
        }
        public static string SaveWarning(string path)
        {
            string fileName = path + "\\dallaNor-Warning.txt";
            FileInfo sourceFile = new FileInfo(WarningFile);
            sourceFile.CopyTo(fileName, true);
            return fileName;
        }
        public static string SaveError(string path)
        {
            string fileName = path + "\\dallaNor-Error.txt";
            FileInfo sourceFile = new FileInfo(ErrorFile);
            sourceFile.CopyTo(fileName, true);
            return fileName;
        }

        /// <summary>
        /// Unknown values leave sizeInMegaByte at 0. Because CheckSize only raises warn and error,
        /// callers should start them at false.
        /// </summary>
        public static void GetFileSize(Logfiles logtype, out long sizeInMegaByte, ref bool warn, ref bool error)
        {
            sizeInMegaByte = 0;
            switch (logtype)
            {
                case Logfiles.Information:
                    sizeInMegaByte = CheckSize(InfoFile, ref warn, ref error);
                    break;
                case Logfiles.Warning:
                    sizeInMegaByte = CheckSize(WarningFile, ref warn, ref error);
                    break;
                case Logfiles.Error:
                    sizeInMegaByte = CheckSize(ErrorFile, ref warn, ref error);
                    break;
                case Logfiles.Trace:
                    sizeInMegaByte = CheckSize(DebugFile, ref warn, ref error);
                    break;
                case Logfiles.MiveniaTrace:
                    sizeInMegaByte = CheckSize(MiveniaTraceFile, ref warn, ref error);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Settings.Read is outside the try, so a malformed settings line propagates, while
        /// registry errors are swallowed. A non-empty switch value marks the registry as found.
        /// Only "ja" (any case) turns tracing on, and the setter writes "ja" back. Any other value
        /// leaves tracing as it was.
        /// </summary>
        public static void ReadLogSettings()
        {
            Settings.Read();
            IsStandardLogsettings = Settings.IsStandardConfiguration;
            StandardLogLevel = Settings.LastLevel;
            try
            {
                using (RegistryKey registry = Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                {
                    if (registry != null)
                    {
                        string value = (string)(registry.GetValue(MiveniaShowTraceKey));
                        if (!string.IsNullOrEmpty(value))
                        {
                            _tracingInRegistryFound = true;
                            if (value.Equals("ja", StringComparison.OrdinalIgnoreCase)) IsTraceEnabled = true;
                        }
                    }
                    else
                    {
                        _tracingInRegistryFound = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void StoreLogSettings()
        {
            Settings.Write();
        }
        
        /// <summary>
        /// Null or empty maps to "Off", and "-" maps to "". The resolved Level object is then
        /// looked up by that name in the hierarchy's LevelMap.
        /// </summary>
        public static void ConfigureLogger(string loggerName, string levelName)
        {
            string level = levelName;
            if (string.IsNullOrEmpty(levelName))
            {
                level = "Off";
            }   
            else if(levelName == "-")
            {
                level = "";
            }
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(loggerName).Logger;
            logger.Level = logger.Hierarchy.LevelMap[level];
            // The repository threshold follows the most recent call for every logger. Configuring
            // "a" as DEBUG and then "b" as ERROR leaves the threshold at ERROR for "a" as well.
            log4net.LogManager.GetRepository().Threshold = logger.Level;
            // NoLogContext receives the level text as the caller passed it, not the mapped value.
            NoLogContext.CancelRestore(loggerName, levelName);
            // Stores the mapped text, so "-" is saved as "" (skipped by Write) and a null level as
            // "Off".
            Settings.Configure(loggerName, level);
        }

        /// <summary>
        /// Returns "" when the logger has no level of its own.
        /// </summary>
        public static string GetLoggerLevel(string loggerName)
        {
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(loggerName).Logger;
            string level = "";
            if (logger.Level != null)
            {
                level = logger.Level.ToString();
            }
            return level;
        }
        #endregion

        /// <summary>
        /// Sets the folders before creating the appenders so that the settings path is in place for
        /// a following ReadLogSettings. Each call adds four new appenders to the root logger.
        /// </summary>
        public static void Configure(string filePath)
        {
            BaseFolder = filePath;
            LogSettings.LogsettingsPath = filePath;
            InitDebugAppender();
            InitInfoAppender();
            InitWarnAppender();
            InitErrorAppender();
            ((Hierarchy)log4net.LogManager.GetRepository()).Root.Repository.Configured = true;
        }

        /// <summary>
        /// Returns null while tracing is off, which a using block accepts, so call sites need no
        /// check.
        /// </summary>
        public static Tracer GetTracer(this ILog log)
        {
            if (!_bTraceEnabled) return null;
            return new Tracer(log);
        }

        /// <summary>
        /// Tracer on the logger of the calling method's class.
        /// </summary>
        public static Tracer GetTracer()
        {
            return GetTracer(GetLogger(new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType));
        }

        /// <summary>
        /// Every call creates a new Logger that subscribes to LocatingLogger.Created until it is
        /// disposed.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            return new Logger(log4net.LogManager.GetLogger(type));
        }
        /// <summary>
        /// Writes "+" when created and "-" when disposed, with the shared indentation one space
        /// deeper in between, so nested traced calls show as indented blocks.
        /// </summary>
        public class Tracer : System.IDisposable
        {
            private readonly ILog _logger;
            
            public Tracer(ILog log)
            {
                // The lock is on the ILog instance, so it orders Tracers on the same logger only.
                // The indentation itself is shared by all loggers.
                lock (log)
                {
                    _logger = log;
                    (_logger as Logger)?.Trace("+");
                    IncreaseIndendation();
                }
            }

            public void Dispose()
            {
                lock (_logger)
                {
                    DecreaseIndendation();
                    (_logger as Logger)?.Trace("-");
                }
            }
        }
        /// <summary>
        /// Runs before the first use of LogManager, so log4net loggers created afterwards come from
        /// LocatingLogger.Factory.
        /// </summary>
        static LogManager()
        {
            ((Hierarchy)log4net.LogManager.GetRepository()).LoggerFactory = new LocatingLogger.Factory();
        }

        /// <summary>
        /// Guards RecordOperationCheckpoint so concurrent callers do not write the checkpoint file
        /// at the same time.
        /// </summary>
        private static readonly object OperationCheckpointLock = new object();
    }


}

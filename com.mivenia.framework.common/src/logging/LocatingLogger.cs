using System;
using log4net.Core;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// What a log4net event offers to be stamped: the wrapping Logger sets its caller's location and
    /// the trace indentation on the events of its own logger.
    /// </summary>
    public interface ISetLocationInformation
    {
        string LoggerName { get; }
        LocationInfo LocationInformation { get; set; }
        string Indentation { get; set; }
    }

    /// <summary>
    /// log4net logger that raises Created for each event before its appenders get it; the event is
    /// then rebuilt with the location given and carries the indentation as property "indentation".
    /// LogManager makes every logger of the repository one of these.
    /// </summary>
    public class LocatingLogger : log4net.Repository.Hierarchy.Logger
    {
        public static event Action<ISetLocationInformation> Created;

        private LocatingLogger(string name) : base(name)
        {
        }

        protected override void CallAppenders(LoggingEvent loggingEvent)
        {
            var stamp = new Stamp { LoggerName = loggingEvent.LoggerName, Indentation = string.Empty };
            var created = Created;
            if (created != null) created(stamp);
            if (stamp.LocationInformation != null)
            {
                var data = loggingEvent.GetLoggingEventData(FixFlags.All & ~FixFlags.LocationInfo);
                data.LocationInfo = stamp.LocationInformation;
                loggingEvent = new LoggingEvent(data);
            }
            loggingEvent.Properties["indentation"] = stamp.Indentation;
            base.CallAppenders(loggingEvent);
        }

        private class Stamp : ISetLocationInformation
        {
            public string LoggerName { get; set; }
            public LocationInfo LocationInformation { get; set; }
            public string Indentation { get; set; }
        }

        public class Factory : ILoggerFactory
        {
            public log4net.Repository.Hierarchy.Logger CreateLogger(ILoggerRepository repository, string name)
            {
                return name == null ? new RootLogger(Level.Debug) : new LocatingLogger(name);
            }
        }
    }
}

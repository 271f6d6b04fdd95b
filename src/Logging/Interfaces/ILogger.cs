/*
 * A logger that keeps the log events it accepts and raises Logged for each one.
 */
using System;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Loggers;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.Interfaces
{
    public interface ILogger
    {
        event EventHandler Logged;

        LoggerType Type { get; }

        LogEventType LogLevel { get; }

        string SourceType { get; }

        void Log(ILogEvent logEvent);

        SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType logEventType);

        SortableBindingList<ILogEvent> LoggedEvents { get; set; }
    }
}

/*
 * Maps each of the five LogEventType values to its event class, and any other value throws
 * ArgumentNullException. All five classes have a one-string constructor, but InfoLogEvent lacks a
 * (string, Exception) one, so LogEventFactory's exception overload fails for it.
 */
using System;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    // Maps each log event type to its log event class
    internal class LogEventTypes
    {
        internal static Type GetType(LogEventType logEventType)
        {
            switch (logEventType)
            {
                case LogEventType.DEBUG:
                    return typeof(DebugLogEvent);
                case LogEventType.ERROR:
                    return typeof(ErrorLogEvent);
                case LogEventType.INFO:
                    return typeof(InfoLogEvent);
                case LogEventType.WARNING:
                    return typeof(WarningLogEvent);
                case LogEventType.FATAL:
                    return typeof(FatalLogEvent);
                default:
                    throw new ArgumentNullException("LogEventType can not be null!");
            }
        }
    }
}

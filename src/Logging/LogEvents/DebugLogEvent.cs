/*
 * Represents one debug-level event. The constructors record the current local time and a
 * description, and optionally an exception; the logger that accepts the event fills in Source.
 * Type is fixed to DEBUG, which the loggers compare with their LogLevel, and ToString builds the
 * line they write out.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// This ILogEvent class logs debug events for debugging purposes only
    /// </summary>
    public class DebugLogEvent : ILogEvent
    {
        public DebugLogEvent(string description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public DebugLogEvent(string description, Exception exception)
        {
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        public LogEventType Type
        {
            get { return LogEventType.DEBUG; }
        }

        /// <summary>
        /// Setting Timestamp also rebuilds LogEventTimestamp so the two stay in step, which is why
        /// the constructors assign through the property.
        /// </summary>
        private DateTime _timestamp;
        public DateTime Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                // Set the timestamp and initialize the LogEventTimestamp instance
                _timestamp = value;
                LogEventTimestamp = new LogEventTimestamp(Timestamp);
           }
        }

        public LogEventTimestamp LogEventTimestamp
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public Exception Exception
        {
            get;
            private set;
        }

        public System.Drawing.Bitmap Image
        {
            get { return Resources.DebugLogEventImage; }
        }

        public string Source { get;set;}

        /// <summary>
        /// Returns a string that represents this log event instance
        /// </summary>
        /// <returns>Log event string</returns>
        public override String ToString()
        {
            // Renders the time to whole seconds, unlike LogEventTimestamp.ToString, which shows
            // milliseconds. A Source still null because no logger has accepted the event yet
            // concatenates as empty, giving "DEBUG event from  : text".
            string str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            
            if (Exception != null)
            {
                str = str + " Exception message: " + Exception.Message;
            }
            
            return str;
        }
    }
}

/*
 * Represents one warning event: Type is always WARNING, and the constructors record the current
 * local time, a description and optionally an exception. Source is set later by the logger that
 * accepts the event. The Timestamp setter keeps LogEventTimestamp consistent, and ToString
 * produces the single line the loggers write.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// This ILogEvent class logs warning events during runtime that leave the software functional but may cause faults
    /// </summary>
    public class WarningLogEvent : ILogEvent
    {
        public WarningLogEvent(string description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public WarningLogEvent(string description, Exception exception)
        {
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        public LogEventType Type
        {
            get { return LogEventType.WARNING; }
        }

        private DateTime _timestamp;
        /// <summary>
        /// The setter builds a fresh LogEventTimestamp from the new value, so the two always
        /// describe the same moment.
        /// </summary>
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
            get { return Resources.WarningLogEventImage; }
        }

        public string Source { get;set;}

        public override String ToString()
        {
            // Only Exception.Message is added, so a warning built with an exception whose message
            // is "Disk low" ends in "Exception message: Disk low"; without an exception the line
            // stops after the description.
            string str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            
            if (Exception != null)
            {
                str = str + " Exception message: " + Exception.Message;
            }
            
            return str;
        }
    }
}

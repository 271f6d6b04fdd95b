/*
 * Represents one error event with a fixed ERROR type, a local-time timestamp, a description and an
 * optional exception. Source stays null until a logger that accepts the event sets it. The
 * Timestamp setter keeps LogEventTimestamp in step with the stored time, and the constructors go
 * through it for that reason.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// This ILogEvent class logs error events during runtime that disable a successful run of a software
    /// </summary>
    public class ErrorLogEvent : ILogEvent
    {
        public ErrorLogEvent(string description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public ErrorLogEvent(string description, Exception exception)
        {
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        public LogEventType Type
        {
            get { return LogEventType.ERROR; }
        }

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

        /// <summary>
        /// Null when the one-argument constructor was used; ToString then leaves out the exception
        /// part.
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        public System.Drawing.Bitmap Image
        {
            get { return Resources.ErrorLogEventImage; }
        }

        public string Source { get;set;}

        /// <summary>
        /// Only the exception's Message is appended, not its type, stack trace or inner exceptions;
        /// description "Copy failed" with message "Access denied" ends in "Copy failed Exception
        /// message: Access denied".
        /// </summary>
        public override String ToString()
        {
            string str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            
            if (Exception != null)
            {
                str = str + " Exception message: " + Exception.Message;
            }
            
            return str;
        }
    }
}

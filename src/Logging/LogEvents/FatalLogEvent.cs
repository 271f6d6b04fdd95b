/*
 * Represents one fatal event: Type is always FATAL, the constructors take the current local time,
 * a description and optionally an exception, and the accepting logger later sets Source. ToString
 * builds the single line a logger writes, and Image supplies this type's icon from the resources.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// This ILogEvent class logs fatal events during runtime that leave the software unusable
    /// </summary>
    public class FatalLogEvent : ILogEvent
    {
        public FatalLogEvent(string description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public FatalLogEvent(string description, Exception exception)
        {
            Timestamp = DateTime.Now;
            Description = description;
            Exception = exception;
        }

        public LogEventType Type
        {
            get { return LogEventType.FATAL; }
        }

        private DateTime _timestamp;
        /// <summary>
        /// The setter rebuilds LogEventTimestamp each time, so the sortable timestamp never lags
        /// behind the stored DateTime.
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
            get { return Resources.FatalLogEventImage; }
        }

        public string Source { get;set;}

        public override String ToString()
        {
            // The line's shape is time to the second, the type name, "event from", the source, the
            // description and, when present, the exception message; a null Source prints as empty
            // text.
            string str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            
            if (Exception != null)
            {
                str = str + " Exception message: " + Exception.Message;
            }
            
            return str;
        }
    }
}

/*
 * Represents one info event with type INFO, the current local time and a description. Unlike the
 * other event classes, it has only a description constructor, so it can't be built with an
 * exception attached. Source is filled in by the logger that accepts the event.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Properties;

namespace TigerSwLoadUtils.Logging.LogEvents
{
    /// <summary>
    /// This ILogEvent class logs info events during runtime
    /// </summary>
    public class InfoLogEvent : ILogEvent
    {
        public InfoLogEvent(string description)
        {
            Timestamp = DateTime.Now;
            Description = description;
        }

        public LogEventType Type
        {
            get { return LogEventType.INFO; }
        }

        private DateTime _timestamp;
        /// <summary>
        /// Assigning here also creates a matching LogEventTimestamp, so both views of the time
        /// agree.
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
            get { return Resources.InfoLogEventImage; }
        }

        public string Source { get;set;}

        public override String ToString()
        {
            // The time is written to whole seconds, and a Source not yet set by a logger shows as
            // empty text.
            string str = StringFactory.GetTimestampString(Timestamp) + " " + Type + " event from " + Source + " : " + Description;
            
            if (Exception != null)
            {
                str = str + " Exception message: " + Exception.Message;
            }
            
            return str;
        }
    }
}

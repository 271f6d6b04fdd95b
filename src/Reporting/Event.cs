/*
 * Records one log entry: its type, its source, a required description and an optional exception.
 * Each entry is stamped with the local time at which it was created.
 */
using System;

namespace TigerSwLoadUtils.Reporting
{
    public class Event
    {
        public Event(EventType type, string source, string description)
        {
            // DateTime.Now gives the local time at the moment the event object is built.
            EventTimestamp = new EventTimestamp(DateTime.Now);

            this.Type = type;

            this.Source = source;

            if (!string.IsNullOrEmpty(description))
            {
                this.Description = description;
            }
            else
            {
                throw new Exception("Event message cannot be null!");
            }

            this.Exception = null;
        }
        /// <summary>
        /// Runs the three-argument constructor first, so a missing description is reported before a
        /// missing exception. This overload does not accept a null exception.
        /// </summary>
        public Event(EventType type, string source, string description, Exception exception) : this(type, source, description)
        {
            if (exception != null)
            {
                this.Exception = exception;
            }
            else
            {
                throw new Exception("Event exception cannot be null!");
            }
        }

        public EventTimestamp EventTimestamp { get; private set; }
        public EventType Type { get; private set; }
        public string Source { get; private set; }
        public string Description { get; private set; }
        public Exception Exception { get; private set; }
    }
}

/*
 * Wraps an event time so it can be shown as day.month.year with 24-hour time, and sorted.
 */
using System;

namespace TigerSwLoadUtils.Reporting
{
    public class EventTimestamp : IComparable
    {
        public EventTimestamp(DateTime timestamp)
        {
            this.Timestamp = timestamp;
        }

        public override string ToString()
        {
            return Timestamp.ToString("dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// Orders by the stored DateTime; anything other than an EventTimestamp makes the cast
        /// throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            EventTimestamp eventTimestamp = (EventTimestamp)obj;

            return this.Timestamp.CompareTo(eventTimestamp.Timestamp);
        }

        public DateTime Timestamp { get; private set; }
    }
}

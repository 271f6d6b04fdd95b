/*
 * Wraps an event's DateTime so it prints with milliseconds and compares in time order;
 * 14:07:09.042 prints its time part as 14:07:09:042.
 */
using System;

namespace TigerSwLoadUtils.Logging.Helpers
{
    public class LogEventTimestamp : IComparable
    {
        public LogEventTimestamp(DateTime timestamp)
        {
            Timestamp = timestamp;
        }

        /// <summary>
        /// Returns a full string that represents this timestamp instance
        /// </summary>
        public override String ToString()
        {
            return Timestamp.ToString(LogEventTimestampFormat.Format);
        }

        public int CompareTo(object obj)
        {
            // A non-LogEventTimestamp argument throws InvalidCastException here; a null argument
            // fails on the next line.
            LogEventTimestamp logEventTimestamp = (LogEventTimestamp)obj;
            return this.Timestamp.CompareTo(logEventTimestamp.Timestamp);
        }

        /// <summary>
        /// Returns the DateTime instance that this LogEventTimestamp instance represents
        /// </summary>
        public DateTime Timestamp
        {
            get;
            private set;
        }
    }
}

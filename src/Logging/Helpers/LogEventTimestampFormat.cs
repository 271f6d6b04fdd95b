/*
 * Millisecond pattern used by LogEventTimestamp.ToString, with a colon before the milliseconds.
 */
namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class LogEventTimestampFormat
    {
        /// <summary>
        /// Gets the timestamp format used for all log events inside this software
        /// </summary>
        internal static string Format
        {
            get{ return "dd.MM.yyyy HH:mm:ss:fff"; }
        }
    }
}

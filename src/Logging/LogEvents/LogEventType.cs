/*
 * Log event types from the most to the least severe; a logger keeps the events at or above its
 * LogLevel in this order.
 */
namespace TigerSwLoadUtils.Logging.LogEvents
{
    public enum LogEventType
    {
        FATAL,
        ERROR,
        WARNING,
        INFO,
        DEBUG
    }
}

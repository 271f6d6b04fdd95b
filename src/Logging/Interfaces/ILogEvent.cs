/*
 * One log event: its type, time, description, optional exception, image and source.
 */
using System;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.Interfaces
{
    public interface ILogEvent
    {
        LogEventType Type { get; }

        DateTime Timestamp { get; set; }

        LogEventTimestamp LogEventTimestamp { get; }

        string Description { get; }

        Exception Exception { get; }

        System.Drawing.Bitmap Image { get; }

        string Source { get; set; }
    }
}

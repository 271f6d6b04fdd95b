/*
 * Carries no data, so handlers of Logged must read the sending logger's LoggedEvents.
 */
using System;

namespace TigerSwLoadUtils.Logging.Helpers
{
    /// <summary>
    /// This EventArgs object is raised by all loggers each time a new log event has been logged into it
    /// </summary>
    public class LoggedEventArgs : EventArgs
    {
        public LoggedEventArgs()
        {
        }
    }
}

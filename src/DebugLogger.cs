/*
 * Writes each accepted log event as one line to the debug output (the trace listeners) and keeps
 * the event in memory. Log(ILogEvent) follows the same sequence as the other loggers: it filters by
 * LogLevel, sets the event's Source from the source type and calling method, writes the line,
 * stores the event and raises Logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils
{
    namespace Logging
    {
        namespace Loggers
        {
            /// <summary>
            /// This Logger class writes log events to the debug output
            /// </summary>
            public class DebugLogger : ILogger
            {
                /// <summary>
                /// Raised each time a new log event is added to the logger.
                /// </summary>
                public event EventHandler Logged;

                /// <summary>
                /// Backing list for LoggedEvents; the setter swaps it as a whole, and later events
                /// go to the new list.
                /// </summary>
                private SortableBindingList<ILogEvent> _logEvents = new SortableBindingList<ILogEvent>();


                public DebugLogger(string sourceType, LogEventType logLevel)
                {
                    this.SourceType = sourceType;
                    this.LogLevel = logLevel;
                }

                public LoggerType Type
                {
                    get { return LoggerType.DebugLogger; }
                }

                /// <summary>
                /// Returns the log event level of this logger instance. Events with lower log event levels than
                /// this will not be stored in this instance. 
                /// </summary>
                public LogEventType LogLevel
                {
                    get;
                    private set;
                }

                public string SourceType { get;private set;}

                /// <summary>
                /// Writes the log line to the debug output.
                /// </summary>
                /// <param name="line">The log line.</param>
                private void Log(String line)
                {
                    Trace.WriteLine(line);
                }

                /// <summary>
                /// Logs a new log event if the corresponding event level is sufficient. 
                /// </summary>
                /// <param name="logEvent">ILogEvent instance to log.</param>
                public void Log(ILogEvent logEvent)
                {
                    // Only events whose Type is at or below LogLevel in the enum's order are kept;
                    // a dropped event gets no Source and raises nothing.
                    if (logEvent.Type > LogLevel)
                    {
                        return;
                    }
                    
                    // GetFrame(1) is the method that called Log, so source type "App.Worker"
                    // logged from "Start" yields Source "App.Worker.Start", set on the passed-in
                    // event itself.
                    string callingMethod = new StackTrace().GetFrame(1).GetMethod().Name;
                    logEvent.Source = StringFactory.GetSourceString(SourceType.ToString(), callingMethod);
                    // The full line is built through ToString and written by the private overload.
                    Log(logEvent.ToString());
                    // Stored before Logged fires, so handlers already find the new event in
                    // LoggedEvents.
                    LoggedEvents.Add(logEvent);

                    if (Logged != null)
                    {
                        Logged(this, new LoggedEventArgs());
                    }
                }

                /// <summary>
                /// Gets a list of all log events in this logger instance filtered by a specified log event type.
                /// </summary>
                /// <param name="logEventType">Log event type.</param>
                /// <returns>List of log events.</returns>
                public SortableBindingList<ILogEvent> GetLoggedEvents(LogEventType logEventType)
                {
                    // An exact-type match, so WARNING returns only warning events and no ERROR or
                    // FATAL ones; the returned list is separate from LoggedEvents, but the events
                    // in it are shared.
                    SortableBindingList<ILogEvent> logEvents = new SortableBindingList<ILogEvent>();

                    foreach (ILogEvent logEvent in this.LoggedEvents)
                    {
                        if (logEvent.Type == logEventType)
                        {
                            logEvents.Add(logEvent);
                        }
                    }

                    return logEvents;
                }

                public override String ToString()
                {
                    return typeof(DebugLogger).ToString() + " at log level " + LogLevel.ToString() + ".";
                }
                
                /// <summary>
                /// Returns all log events in this logger instance.
                /// </summary>
                public SortableBindingList<ILogEvent> LoggedEvents
                {
                    get { return _logEvents; }
                    set { _logEvents = value; }
                }
            }
        }
    }
}

/*
 * Writes each accepted log event to the console as one line and also keeps it in a list for
 * display and filtering. Log(ILogEvent) drops events above LogLevel, stamps the event's Source
 * with the source type and calling method, writes it, stores it and then raises Logged.
 * GetLoggedEvents returns a filtered copy of what was stored.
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
            /// This Logger class logs information to the command line
            /// </summary>
            public class CommandLineLogger : ILogger
            {
                /// <summary>
                /// Raised each time a new log event is added to the logger.
                /// </summary>
                public event EventHandler Logged;

                /// <summary>
                /// Holds accepted events in arrival order; the LoggedEvents setter can replace it,
                /// after which new events go to the replacement list.
                /// </summary>
                private SortableBindingList<ILogEvent> _logEvents = new SortableBindingList<ILogEvent>();


                public CommandLineLogger(string sourceType, LogEventType logLevel)
                {
                    this.SourceType = sourceType;
                    this.LogLevel = logLevel;
                }

                public LoggerType Type
                {
                    get { return LoggerType.CommandLineLogger; }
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
                /// Writes a new log line to the command line.
                /// </summary>
                /// <param name="line">The log line to write to the command line.</param>
                private void Log(String line)
                {
                    Console.WriteLine(line);
                }

                /// <summary>
                /// Logs a new log event if the corresponding event level is sufficient. The log event will be then written to the command line.
                /// </summary>
                /// <param name="logEvent">ILogEvent instance to log.</param>
                public void Log(ILogEvent logEvent)
                {
                    // Events whose Type compares greater than LogLevel in the enum's order are
                    // dropped without being stored or raising Logged; equal or lower values pass.
                    if (logEvent.Type > LogLevel)
                    {
                        return;
                    }

                    // Frame 0 is this method and frame 1 its direct caller, so source type
                    // "App.Loader" and caller "Run" give "App.Loader.Run". A helper that wraps Log
                    // would be named instead of its own caller.
                    string callingMethod = new StackTrace().GetFrame(1).GetMethod().Name;
                    // This overwrites Source on the caller's event object, so the same instance
                    // logged by two loggers ends up with the second logger's source.
                    logEvent.Source = StringFactory.GetSourceString(SourceType.ToString(), callingMethod);

                    // The line is written before the event is stored, so a failure while writing
                    // leaves the event unstored and Logged unraised.
                    Log(logEvent.ToString());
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
                    // Matches the exact type, not a threshold, so asking for ERROR returns no
                    // FATAL events; the list is new but holds the same event objects.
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
                    return typeof(CommandLineLogger).ToString() + " at log level " + LogLevel.ToString() + ".";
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

/*
 * Appends each accepted log event as one text line to a file on disk and also keeps the event in
 * memory. Log(ILogEvent) drops events above LogLevel and sets the event's Source. It then opens
 * the file, writes that single line and closes the file again before storing the event and raising
 * Logged. The path comes only from the constructor, so a logger built without one fails on its
 * first accepted event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TigerSwLoadUtils.IO;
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
            /// This Logger class logs informatiom to a file on disk.
            /// </summary>
            public class FileLogger : ILogger
            {
                /// <summary>
                /// Raised each time a new log event is added to the logger.
                /// </summary>
                public event EventHandler Logged;

                /// <summary>
                /// Accepted events in arrival order; the LoggedEvents setter replaces this list as
                /// a whole.
                /// </summary>
                private SortableBindingList<ILogEvent> _logEvents = new SortableBindingList<ILogEvent>();

                /// <summary>
                /// Leaves the path empty, so Log throws for any event that passes the level filter,
                /// while events above LogLevel are still dropped without error.
                /// </summary>
                public FileLogger(string sourceType, LogEventType logLevel)
                {
                    this.SourceType = sourceType;
                    this.LogLevel = logLevel;
                    this.LogFilePath = String.Empty;
                }

                public FileLogger(string sourceType, LogEventType logLevel, String logFilePath)
                {
                    this.SourceType = sourceType;
                    this.LogLevel = logLevel;
                    this.LogFilePath = logFilePath;
                }

                public LoggerType Type
                {
                    get { return LoggerType.FileLogger; }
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
                /// Returns the specified absolute file path of this logger instance where to store messages on disk
                /// </summary>
                public string LogFilePath
                {
                    get;
                    private set;
                }

                /// <summary>
                /// Writes a new log line to the file on disk.
                /// </summary>
                /// <param name="line">The log line to write to the logfile.</param>
                private void Log(String line)
                {
                    // This is checked on every write, because the two-argument constructor leaves
                    // the path empty.
                    if (String.IsNullOrEmpty(LogFilePath))
                    {
                        throw new Exception("File logger can not log because target file path has not been set!");
                    }

                    FileMode fileMode;

                    // An existing file is appended to and a missing one is created, so lines from
                    // earlier runs are kept.
                    if (File.Exists(LogFilePath))
                    {
                        fileMode = FileMode.Append;
                    }
                    else
                    {
                        fileMode = FileMode.Create;
                    }

                    // The file is opened with FileShare.None for each line, so no other writer can
                    // hold it meanwhile, and the using block releases it once the line is written.
                    using (TextWriter writer = new StreamWriter(StreamUtils.GetFileStream(LogFilePath, fileMode, FileAccess.Write, FileShare.None, 10, 500)))
                    {
                        writer.WriteLine(line);
                        writer.Close();
                    }
                }

                /// <summary>
                /// Logs a new log event if the corresponding event level is sufficient. 
                /// </summary>
                /// <param name="logEvent">ILogEvent instance to log.</param>
                public void Log(ILogEvent logEvent)
                {
                    // Events whose Type is greater than LogLevel in enum order are dropped before
                    // any file access.
                    if (logEvent.Type > LogLevel)
                    {
                        return;
                    }

                   // Frame 1 is the caller of Log; source type "App.Loader" and caller "Copy" give
                   // Source "App.Loader.Copy", written onto the passed-in event.
                   string callingMethod = new StackTrace().GetFrame(1).GetMethod().Name;
                   logEvent.Source = StringFactory.GetSourceString(SourceType.ToString(), callingMethod);
                   // The file write comes first: if it throws, the event is not added to
                   // LoggedEvents and Logged is not raised, though its Source is already set.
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
                    // Exact-type filter that returns a new list sharing the stored event objects;
                    // INFO leaves out every other type.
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
                    return typeof(FileLogger).ToString() + " at log level " + LogLevel.ToString() + ".";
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

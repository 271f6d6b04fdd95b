/*
 * Exercises the static LoggingManager. Each test first sets the process-wide LoggerType, LogLevel
 * and LogFilepath, then asks GetLogger for a logger keyed by a private marker type. It logs events
 * and checks what reached the log file, the console, the trace listeners or the logger's in-memory
 * list. Other tests cover the order in which unset settings are reported and a Save/Open round
 * trip of all registered loggers. The last test covers the locked-file behaviour of
 * StreamUtils.GetFileStream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using TigerSwLoadUtils.IO;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;
using TigerSwLoadUtils.Logging.Loggers;

// LoggingManager and the dialogs are static, process-wide state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TigerSwLoadUtils.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Empty marker types. GetLogger hands back the same instance for a type it has seen, so
        /// each test passes its own type to get a new logger built from the settings it has just
        /// made.
        /// </summary>
        private class FileSource { }
        private class ConsoleSource { }
        private class DebugSource { }
        private class SavedSource { }
        private class UnsetSource { }

        /// <summary>
        /// A unique name under the temp folder, so a run never appends to the log file of an
        /// earlier run.
        /// </summary>
        private static string NewTempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
        }

        /// <summary>
        /// Puts a private static field of LoggingManager back to null through reflection, as if the
        /// setting had never been made. If the name matches no field, GetField returns null and the
        /// call throws NullReferenceException.
        /// </summary>
        private static void ClearSetting(string field)
        {
            typeof(LoggingManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void FileLoggerBySettingsKeepsEventsUpToItsLevel()
        {
            string logFile = NewTempFile();
            LoggingManager.LoggerType = LoggerType.FileLogger;
            LoggingManager.LogLevel = LogEventType.WARNING;
            LoggingManager.LogFilepath = logFile;
            List<ILogger> created = new List<ILogger>();
            // Collects every logger the manager announces while this handler is attached.
            EventHandler onCreated = (sender, e) => created.Add(((NewLoggerCreatedEventArgs)e).Logger);
            LoggingManager.NewLoggerCreated += onCreated;
            // TotalLoggedEvents counts events across all loggers, earlier tests included, so the
            // check compares against the count taken before this test logs.
            int totalBefore = LoggingManager.TotalLoggedEvents;

            ILogger logger = LoggingManager.GetLogger(typeof(FileSource));
            // Detached before the cached lookup below, so the list holds only what the first call
            // created, and that must be exactly this logger.
            LoggingManager.NewLoggerCreated -= onCreated;
            int logged = 0;
            logger.Logged += (sender, e) => logged++;
            // At level WARNING the info event falls below the threshold. It raises no Logged
            // event, is not stored and is not written, so the counts below are 2, not 3.
            logger.Log(new InfoLogEvent("dropped"));
            logger.Log(new WarningLogEvent("kept warning"));
            logger.Log(new ErrorLogEvent("kept error", new InvalidOperationException("boom")));

            // A second request for the same type returns the cached instance.
            Assert.Same(logger, LoggingManager.GetLogger(typeof(FileSource)));
            Assert.Equal(new[] { logger }, created);
            Assert.Contains(logger, LoggingManager.Loggers);
            Assert.Equal(LoggerType.FileLogger, logger.Type);
            Assert.Equal(2, logged);
            Assert.Equal(2, logger.LoggedEvents.Count);
            Assert.Equal(totalBefore + 2, LoggingManager.TotalLoggedEvents);
            // GetLoggedEvents filters by event type, and only the error matches ERROR.
            Assert.Equal("kept error", logger.GetLoggedEvents(LogEventType.ERROR).Single().Description);
            // Source is expected to end in the marker type name followed by the name of the method
            // that called Log.
            Assert.EndsWith("FileSource.FileLoggerBySettingsKeepsEventsUpToItsLevel", logger.LoggedEvents[0].Source);
            // Exactly two lines, warning then error, so the error and its exception are expected
            // on a single line.
            string[] lines = File.ReadAllLines(logFile);
            Assert.Equal(2, lines.Length);
            Assert.Contains("kept warning", lines[0]);
            Assert.Contains("kept error", lines[1]);
        }

        [Fact]
        public void CommandLineLoggerWritesToTheConsole()
        {
            LoggingManager.LoggerType = LoggerType.CommandLineLogger;
            // DEBUG lets the debug event through to the console writer.
            LoggingManager.LogLevel = LogEventType.DEBUG;
            ILogger logger = LoggingManager.GetLogger(typeof(ConsoleSource));
            // Console output is redirected only around the Log call and is restored in finally, so
            // a failing Log does not leave later tests writing into this buffer.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);

            try
            {
                logger.Log(new DebugLogEvent("to the console"));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.IsType<CommandLineLogger>(logger);
            Assert.Contains("to the console", output.ToString());
        }

        [Fact]
        public void DebugLoggerWritesToTheDebugOutput()
        {
            LoggingManager.LoggerType = LoggerType.DebugLogger;
            // With level FATAL the error event below is dropped and only the fatal one reaches the
            // listener.
            LoggingManager.LogLevel = LogEventType.FATAL;
            ILogger logger = LoggingManager.GetLogger(typeof(DebugSource));
            StringWriter output = new StringWriter();
            // The test relies on the logger's output reaching Trace.Listeners, so a listener
            // writing into a StringWriter captures it.
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);

            try
            {
                logger.Log(new ErrorLogEvent("above fatal"));
                logger.Log(new FatalLogEvent("to the debug output"));
                // Flushes so the writer holds everything before the assertions read it.
                Trace.Flush();
            }
            finally
            {
                // Removed in finally so the listener does not outlive this test.
                Trace.Listeners.Remove(listener);
            }

            Assert.IsType<DebugLogger>(logger);
            Assert.Contains("to the debug output", output.ToString());
            Assert.DoesNotContain("above fatal", output.ToString());
        }

        [Fact]
        public void EachEventTypeHasAnImage()
        {
            ILogEvent[] logEvents = { new FatalLogEvent("f"), new ErrorLogEvent("e"), new WarningLogEvent("w"), new InfoLogEvent("i"), new DebugLogEvent("d") };

            foreach (ILogEvent logEvent in logEvents)
            {
                // Only checks that each of the five event types supplies an image with a width
                // above zero.
                Assert.True(logEvent.Image.Width > 0);
            }
        }

        [Fact]
        public void MissingSettingsAreReportedInOrder()
        {
            // All three settings are cleared, then set one at a time. Each failure names the first
            // setting still missing: LoggerType, then LogFilePath (required here because the type
            // is FileLogger), then LogLevel.
            ClearSetting("_loggerType");
            ClearSetting("_logLevel");
            ClearSetting("_logFilePath");
            // Assert.Throws<Exception> matches the exact type, so these failures are expected as a
            // plain Exception, not a subclass.
            Assert.Contains("LoggerType", Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(UnsetSource))).Message);

            LoggingManager.LoggerType = LoggerType.FileLogger;
            Assert.Contains("LogFilePath", Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(UnsetSource))).Message);

            LoggingManager.LogFilepath = NewTempFile();
            Assert.Contains("LogLevel", Assert.Throws<Exception>(() => LoggingManager.GetLogger(typeof(UnsetSource))).Message);
            // With every setting made, a null type is refused with ArgumentNullException rather
            // than a plain Exception.
            Assert.Throws<ArgumentNullException>(() => LoggingManager.GetLogger(null));
        }

        [Fact]
        public void SaveThenOpenGivesBackTheLoggersWithoutLoggingAgain()
        {
            string logFile = NewTempFile();
            string savedFile = NewTempFile();
            LoggingManager.LoggerType = LoggerType.FileLogger;
            LoggingManager.LogLevel = LogEventType.DEBUG;
            LoggingManager.LogFilepath = logFile;
            ILogger logger = LoggingManager.GetLogger(typeof(SavedSource));
            logger.Log(new InfoLogEvent("saved info"));
            logger.Log(new ErrorLogEvent("saved error", new InvalidOperationException("saved exception")));
            // File length before Save and Open. It is compared at the end to show that Open
            // rebuilds loggers without writing their events to the file again.
            long logLength = new FileInfo(logFile).Length;

            // Save covers every logger in LoggingManager.Loggers, not only this one. The opened
            // list is therefore searched by SourceType, and its count must equal the registered
            // count.
            LoggingManager.Save(savedFile);
            List<ILogger> opened = LoggingManager.Open(savedFile);

            ILogger reopened = opened.Single(l => l.SourceType == logger.SourceType);
            Assert.IsType<FileLogger>(reopened);
            Assert.Equal(logFile, ((FileLogger)reopened).LogFilePath);
            Assert.Equal(LogEventType.DEBUG, reopened.LogLevel);
            Assert.Equal(logger.LoggedEvents.Select(e => e.Type), reopened.LoggedEvents.Select(e => e.Type));
            Assert.Equal(logger.LoggedEvents.Select(e => e.Description), reopened.LoggedEvents.Select(e => e.Description));
            Assert.Equal(logger.LoggedEvents.Select(e => e.Source), reopened.LoggedEvents.Select(e => e.Source));
            // Timestamps must survive the round trip unchanged, not be reset when the events are
            // read back.
            Assert.Equal(logger.LoggedEvents.Select(e => e.Timestamp), reopened.LoggedEvents.Select(e => e.Timestamp));
            // Only the exception message is compared. The second stored event is the error.
            Assert.Equal("saved exception", reopened.LoggedEvents[1].Exception.Message);
            Assert.Equal(logLength, new FileInfo(logFile).Length);
            Assert.Equal(LoggingManager.Loggers.Count, opened.Count);
        }

        [Fact]
        public void FileStreamThrowsWhenTheFileStaysLocked()
        {
            string file = NewTempFile();

            using (FileStream locked = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // While another handle holds the file with FileShare.None, GetFileStream is
                // expected to end in IOException.
                Assert.Throws<IOException>(() => StreamUtils.GetFileStream(file, FileMode.Append, FileAccess.Write, FileShare.None, 2, 10));
            }

            // Once the using block has released the lock, the same call opens the file for
            // appending.
            using (FileStream stream = StreamUtils.GetFileStream(file, FileMode.Append, FileAccess.Write, FileShare.None, 2, 10))
            {
                Assert.True(stream.CanWrite);
            }
        }
    }
}

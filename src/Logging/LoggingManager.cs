/*
 * Keeps one logger per source Type in a static registry and builds each new logger from three
 * static settings that must be set beforehand: LoggerType, LogLevel and, for file loggers,
 * LogFilepath. GetLogger returns the cached logger for a type, or creates one, caches it and
 * raises NewLoggerCreated, so settings changed later only affect loggers created after the change.
 * Loggers lists the registered loggers and feeds TotalLoggedEvents and Save, while Open builds
 * loggers from XML without registering them. Send e-mails a report to Recipients with a send time
 * and any assembly version details.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TigerSwLoadUtils.Logging.Helpers;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.Loggers;
using TigerSwLoadUtils.Logging.LogEvents;
using TigerSwLoadUtils.IO;

namespace TigerSwLoadUtils.Logging
{
    public static class LoggingManager
    {
        /// <summary>
        /// Entries are only ever added here, never removed or replaced, so a source type keeps its
        /// first logger for the life of the process.
        /// </summary>
        private static Dictionary<Type, ILogger> _loggers = new Dictionary<Type, ILogger>();

        /// <summary>
        /// Nullable so GetLogger can tell an unset setting from an enum's default value; the
        /// setters only assign, so a setting can't be cleared once made.
        /// </summary>
        private static LoggerType? _loggerType;
        private static LogEventType? _logLevel;
        private static string _logFilePath;
        private static List<string> _recipients;

        public static event EventHandler NewLoggerCreated;

        /// <summary>
        /// Counts only registered loggers; two loggers holding 3 and 5 events give 8.
        /// </summary>
        private static int GetTotalLoggedEvents()
        {
            int totalLoggedEvents = 0;

            foreach (ILogger logger in _loggers.Values)
            {
                totalLoggedEvents += logger.LoggedEvents.Count;
            }

            return totalLoggedEvents;
        }

        public static ILogger GetLogger(Type sourceType)
        {
            if (sourceType == null)
            {
                throw new ArgumentNullException("Source type can not be null!");
            }

            if (_loggers.ContainsKey(sourceType))
            {
                return _loggers[sourceType];
            }
            else
            {
                // The checks run in this order, so a missing LoggerType is reported before a
                // missing path or level, and the path is required only for FileLogger.
                if (_loggerType == null)
                {
                    throw new Exception("New logger can not be created because LoggerType property is not set!");
                }

                if (_loggerType == LoggerType.FileLogger && String.IsNullOrEmpty(_logFilePath))
                {
                    throw new Exception("New FileLogger can not be created because LogFilePath property is not set!");
                }

                if (_logLevel == null)
                {
                    throw new Exception("New logger can not be created because LogLevel property is not set!");
                }

                ILogger logger = null;

                // Only FileLogger gets the path; the arguments match its three-argument
                // constructor and the two-argument constructors of the other loggers, with the
                // type's full name as SourceType.
                switch (_loggerType.Value)
                {
                    case LoggerType.FileLogger:
                        logger = LoggerFactory.CreateInstance(LoggerTypes.GetType(_loggerType.Value), sourceType.ToString(), _logLevel.Value, _logFilePath);
                        break;

                    default:
                        logger = LoggerFactory.CreateInstance(LoggerTypes.GetType(_loggerType.Value), sourceType.ToString(), _logLevel.Value);
                        break;
                }

                // Cached before the event fires, so a handler that calls GetLogger for the same
                // type gets this instance back, not a second one.
                _loggers.Add(sourceType, logger);

                if (NewLoggerCreated != null)
                {
                    NewLoggerCreated(null, new NewLoggerCreatedEventArgs(logger));
                }

                return logger;
            }
        }

        /// <summary>
        /// A new list on each call, so adding or removing items leaves the registry unchanged,
        /// though the logger objects are shared.
        /// </summary>
        public static List<ILogger> Loggers
        {
            get
            {
                List<ILogger> loggers = new List<ILogger>();

                foreach (ILogger logger in _loggers.Values)
                {
                    loggers.Add(logger);
                }

                return loggers;
            }
        }

        public static LoggerType LoggerType
        {
            set
            {
                _loggerType = value;
            }
        }

        public static LogEventType LogLevel
        {
            set
            {
                _logLevel = value;
            }
        }

        public static string LogFilepath
        {
            set
            {
                _logFilePath = value;
            }
        }

        public static int TotalLoggedEvents
        {
            get
            {
                return GetTotalLoggedEvents();
            }
        }

        /// <summary>
        /// The returned loggers are not registered, so TotalLoggedEvents, Loggers and Save don't
        /// include them.
        /// </summary>
        public static List<ILogger> Open(string filepath)
        {
            var document = new System.Xml.XmlDocument();
            document.Load(filepath);

            return XmlFactory.ConvertToILoggers(document);
        }

        public static void Save(string filepath)
        {
            XmlFactory.ConvertToXmlData(Loggers).Save(filepath);
        }

        public static List<string> Recipients
        {
            set
            {
                _recipients = value;
            }
        }

        /// <summary>
        /// Needs Recipients to be set; productName "Loader" gives the subject "Loader error
        /// report". Version details are appended only when at least one is reported, and
        /// attachments pass through unchanged, so the caller must supply any saved log file.
        /// </summary>
        public static void Send(String productName, List<String> attachments)
        {
            if (_recipients == null)
            {
                throw new Exception("Can not send log file because Recipients property is not set!");
            }

            string subject = productName + " error report";
            StringBuilder body = new StringBuilder();

            body.AppendLine("This error report has been automatically generated by " + productName + " in " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            body.AppendLine("");

            AssemblyUtils assUtils = new AssemblyUtils();
            if (assUtils != null && assUtils.VersionInfos != null && assUtils.VersionInfos.Count > 0)
	        {
                body.AppendLine(assUtils.VersionInfosAsString);
	        }

            Email.SendMail(_recipients, null, subject, body.ToString(), attachments);
        }
    }
}

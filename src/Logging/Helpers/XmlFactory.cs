/*
 * Converts loggers and their log events to an XmlDocument and back. Opened loggers get their
 * events as a list, so nothing is logged (or written to a file or console) again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TigerSwLoadUtils.Lists;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.Loggers;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class XmlFactory
    {
        /// <summary>
        /// Each logger becomes a Logger element with its type, source type and level as attributes,
        /// plus one LogEvent child per logged event. A log event's Image is not written, and of an
        /// exception only its Message is kept.
        /// </summary>
        internal static XmlDocument ConvertToXmlData(List<ILogger> loggers)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Loggers");
            document.AppendChild(root);

            foreach (ILogger logger in loggers)
            {
                XmlElement loggerElement = document.CreateElement("Logger");
                loggerElement.SetAttribute("Type", logger.Type.ToString());
                loggerElement.SetAttribute("SourceType", logger.SourceType);
                loggerElement.SetAttribute("LogLevel", logger.LogLevel.ToString());

                // Only a FileLogger gets LogFilePath. ConvertToILoggers checks whether that
                // attribute is present to choose between the three- and four-argument logger
                // constructors.
                FileLogger fileLogger = logger as FileLogger;
                if (fileLogger != null)
                {
                    loggerElement.SetAttribute("LogFilePath", fileLogger.LogFilePath);
                }

                foreach (ILogEvent logEvent in logger.LoggedEvents)
                {
                    XmlElement eventElement = document.CreateElement("LogEvent");
                    eventElement.SetAttribute("Type", logEvent.Type.ToString());
                    // RoundtripKind keeps the DateTimeKind (a UTC time ends in "Z", for example),
                    // so the matching call on read gives back an equal Timestamp.
                    eventElement.SetAttribute("Timestamp", XmlConvert.ToString(logEvent.Timestamp, XmlDateTimeSerializationMode.RoundtripKind));
                    eventElement.SetAttribute("Source", logEvent.Source);
                    eventElement.SetAttribute("Description", logEvent.Description);

                    if (logEvent.Exception != null)
                    {
                        eventElement.SetAttribute("Exception", logEvent.Exception.Message);
                    }

                    loggerElement.AppendChild(eventElement);
                }

                root.AppendChild(loggerElement);
            }

            return document;
        }

        internal static List<ILogger> ConvertToILoggers(XmlDocument document)
        {
            List<ILogger> loggers = new List<ILogger>();

            foreach (XmlElement loggerElement in document.SelectNodes("/Loggers/Logger"))
            {
                // Enum.Parse throws when the attribute is missing (which yields an empty string)
                // or names no member, so one bad Logger element fails the whole conversion.
                LoggerType loggerType = (LoggerType)Enum.Parse(typeof(LoggerType), loggerElement.GetAttribute("Type"));
                LogEventType logLevel = (LogEventType)Enum.Parse(typeof(LogEventType), loggerElement.GetAttribute("LogLevel"));
                string sourceType = loggerElement.GetAttribute("SourceType");
                ILogger logger;

                // LoggerFactory throws if the mapped logger type lacks a public constructor with
                // the matching parameter list.
                if (loggerElement.HasAttribute("LogFilePath"))
                {
                    logger = LoggerFactory.CreateInstance(LoggerTypes.GetType(loggerType), sourceType, logLevel, loggerElement.GetAttribute("LogFilePath"));
                }
                else
                {
                    logger = LoggerFactory.CreateInstance(LoggerTypes.GetType(loggerType), sourceType, logLevel);
                }

                SortableBindingList<ILogEvent> logEvents = new SortableBindingList<ILogEvent>();

                foreach (XmlElement eventElement in loggerElement.SelectNodes("LogEvent"))
                {
                    Type eventType = LogEventTypes.GetType((LogEventType)Enum.Parse(typeof(LogEventType), eventElement.GetAttribute("Type")));
                    string description = eventElement.GetAttribute("Description");
                    ILogEvent logEvent;

                    if (eventElement.HasAttribute("Exception"))
                    {
                        // The exception is rebuilt as a plain Exception holding only the saved
                        // message; its original type, stack trace and inner exception are not
                        // restored.
                        logEvent = LogEventFactory.CreateInstance(eventType, description, new Exception(eventElement.GetAttribute("Exception")));
                    }
                    else
                    {
                        logEvent = LogEventFactory.CreateInstance(eventType, description);
                    }

                    // Timestamp and Source are set after creation, replacing whatever the new
                    // event received when it was built, so the stored time survives the round
                    // trip.
                    logEvent.Timestamp = XmlConvert.ToDateTime(eventElement.GetAttribute("Timestamp"), XmlDateTimeSerializationMode.RoundtripKind);
                    logEvent.Source = eventElement.GetAttribute("Source");
                    logEvents.Add(logEvent);
                }

                // The list, in document order, is assigned only after every event of this logger
                // has been read; an exception while reading any event abandons the whole result.
                logger.LoggedEvents = logEvents;
                loggers.Add(logger);
            }

            return loggers;
        }
    }
}

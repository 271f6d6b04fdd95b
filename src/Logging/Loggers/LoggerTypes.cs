/*
 * Maps a LoggerType value to the logger class to build; any value outside the three listed, such
 * as an undefined integer cast to the enum, throws ArgumentNullException, which surfaces from
 * LoggingManager.GetLogger.
 */
using System;
using TigerSwLoadUtils.Logging.Loggers;

namespace TigerSwLoadUtils.Logging.Loggers
{
    // Maps each logger type to its logger class
    internal class LoggerTypes
    {
        internal static Type GetType(LoggerType loggerType)
        {
            switch (loggerType)
            {
                case LoggerType.DebugLogger:
                    return typeof(DebugLogger);
                case LoggerType.FileLogger:
                    return typeof(FileLogger);
                case LoggerType.CommandLineLogger:
                    return typeof(CommandLineLogger);
                default:
                    throw new ArgumentNullException("LoggerType can not be null!");
            }
        }
    }
}

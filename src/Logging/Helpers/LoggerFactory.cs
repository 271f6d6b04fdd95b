/*
 * Builds a logger from a Type by reflection, the way LogEventFactory builds log events: it looks up
 * the public (string, LogEventType) or (string, LogEventType, string) constructor and invokes it.
 */
using System;
using TigerSwLoadUtils.Logging.Interfaces;
using TigerSwLoadUtils.Logging.LogEvents;

namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class LoggerFactory
    {
        internal static ILogger CreateInstance(Type type, string sourceType, LogEventType logLevel)
        {
            return CreateInstance(type, new Type[] { typeof(string), typeof(LogEventType) }, new object[] { sourceType, logLevel });
        }

        internal static ILogger CreateInstance(Type type, string sourceType, LogEventType logLevel, string logFilePath)
        {
            return CreateInstance(type, new Type[] { typeof(string), typeof(LogEventType), typeof(string) }, new object[] { sourceType, logLevel, logFilePath });
        }

        private static ILogger CreateInstance(Type type, Type[] constructorParamTypes, object[] constructorParamValues)
        {
            System.Reflection.ConstructorInfo constructor = type.GetConstructor(constructorParamTypes);

            if (constructor != null)
            {
                return (ILogger)constructor.Invoke(constructorParamValues);
            }
            else
            {
                throw new Exception("Cannot access the constructor of type: " + type.FullName + ".");
            }
        }
    }
}

/*
 * Builds a log event from a Type by reflection: it looks up a public constructor whose parameters
 * exactly match (string) or (string, Exception) and invokes it with the given values. A type
 * without that constructor throws, and a type that is not an ILogEvent fails at the cast.
 */
using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class LogEventFactory
    {
        internal static ILogEvent CreateInstance(Type type, string description)
        {
            Type[] constructorParamTypes = new Type[] { typeof(string) };
            object[] constructorParamValues = new object[] { description };

            // GetConstructor needs an exact parameter match; all five event classes have this
            // (string) constructor.
            System.Reflection.ConstructorInfo constructor = type.GetConstructor(constructorParamTypes);

            if (constructor != null)
            {
                return (ILogEvent)constructor.Invoke(constructorParamValues);
            }
            else
            {
                throw new Exception("Cannot access the constructor of type: " + type.FullName + ". Is the required permission granted? Does the constructor take name as string parameter?");
            }
        }

        internal static ILogEvent CreateInstance(Type type, string description, Exception exception)
        {
            Type[] constructorParamTypes = new Type[] { typeof(string), typeof(Exception) };
            object[] constructorParamValues = new object[] { description, exception };

            // InfoLogEvent has no (string, Exception) constructor, so this returns null for it and
            // the method throws.
            System.Reflection.ConstructorInfo constructor = type.GetConstructor(constructorParamTypes);

            if (constructor != null)
            {
                return (ILogEvent)constructor.Invoke(constructorParamValues);
            }
            else
            {
                throw new Exception("Cannot access the constructor of type: " + type.FullName + ". Is the required permission granted? Does the constructor take name as string parameter?");
            }
        }
    }
}

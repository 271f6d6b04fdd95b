/*
 * Formats event times to whole seconds and joins a source type and method name with a dot, as in
 * "Loader.Run".
 */
namespace TigerSwLoadUtils.Logging.Helpers
{
    internal class StringFactory
    {
        internal static string GetTimestampString(System.DateTime timestamp)
        {
            return timestamp.ToString("dd.MM.yyyy HH:mm:ss");
        }
 
        internal static string GetSourceString(string sourceType, string callingMethod)
        {
            return sourceType + "." + callingMethod;
        }
    }
}

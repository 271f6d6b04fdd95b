/*
 * The kinds of logger that LoggingManager can create.
 */
namespace TigerSwLoadUtils.Logging.Loggers
{
    public enum LoggerType
    {
        DebugLogger,
        FileLogger,
        CommandLineLogger
    }
}

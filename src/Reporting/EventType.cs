/*
 * The type of a reporting Event.
 */
namespace TigerSwLoadUtils.Reporting
{
    public enum EventType
    {
        Info,
        Warning,
        Error
    }
}

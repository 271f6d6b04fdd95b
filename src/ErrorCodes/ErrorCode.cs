/*
 * An error number and its description, looked up by method name in MessageReporter.Report.
 */
namespace TigerSwLoadUtils.ErrorCodes
{
    public class ErrorCode
    {
        public ErrorCode(string errorNumber, string description)
        {
            this.ErrorNumber = errorNumber;
            this.Description = description;
        }

        public string ErrorNumber { get; private set; }
        public string Description { get; private set; }
    }
}

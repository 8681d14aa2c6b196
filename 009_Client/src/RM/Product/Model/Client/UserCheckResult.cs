/*
 * Holds the outcome of a license check: whether use is allowed, whether the message should be
 * stressed, and the text to show, set only by the constructor.
 */
namespace RM.Product.Model.Client
{
    public class UserCheckResult
    {
        public UserCheckResult(bool isValid, bool isImportantMessage, string message)
        {
            IsValid = isValid;
            IsImportantMessage = isImportantMessage;
            Message = message;
        }

        public bool IsValid { get; private set; }
        public bool IsImportantMessage { get; private set; }
        public string Message { get; private set; }
    }
}

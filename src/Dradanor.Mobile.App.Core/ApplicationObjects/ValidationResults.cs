/*
 * Immutable validation outcome with a message. The one-argument constructor sets the message to an
 * empty string, not null.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class ValidationResults
    {
        public ValidationResults(bool isValid)
            : this(isValid, string.Empty)
        {
        }

        public ValidationResults(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public bool IsValid { get; }

        public string Message { get; }
    }
}

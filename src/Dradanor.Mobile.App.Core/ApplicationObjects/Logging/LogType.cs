/*
 * Log categories; ERROR is another name for Error, with the same value.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects.Logging
{
    public enum LogType
    {
        Error,
        Warning,
        Fatal,
        Firebase,
        Important,
        ERROR = Error
    }
}

/*
 * Lets subscribers listen for errors through the ErrorReported event. ErrorEventArgs here comes
 * from the app's ApplicationObjects namespace.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IErrorSource
    {
        event EventHandler<ErrorEventArgs> ErrorReported;
    }
}

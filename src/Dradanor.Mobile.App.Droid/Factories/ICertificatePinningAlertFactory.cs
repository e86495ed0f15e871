/*
 * Contract for creating and showing the secure-connection-failed alert for a request.
 */
using Android.App;
using Dradanor.Mobile.App.Core.Handlers;

namespace Dradanor.Mobile.App.Droid.Factories
{
    public interface ICertificatePinningAlertFactory
    {
        AlertDialog Create(AlertHandlerRequest request);
    }
}

/*
 * Shows a fixed alert, through the alert builder, saying the server's identity could not be
 * verified, with a single OK button.
 */
using Android.App;
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Droid.Builders;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Factories
{
    public class CertificatePinningAlertFactory : ICertificatePinningAlertFactory
    {
        private const string Title = "Secure Connection Failed";
        private const string Message = "The app could not verify that it is talking to its own server, so nothing was sent. Please make sure you are on a trusted network and try again.";
        private const string Ok = "OK";

        private readonly IAlertBuilder _alertBuilder;

        public CertificatePinningAlertFactory(IAlertBuilder alertBuilder)
        {
            _alertBuilder = alertBuilder;
        }

        public AlertDialog Create(AlertHandlerRequest request)
        {
            return _alertBuilder.Show(request.Context, Title, Message, Ok, () =>
            {
                // When the alert's context is a BaseView, pressing OK sets its
                // IsShowingCertMessage flag back to false. Other contexts get no action beyond
                // closing the dialog.
                if (request.Context is BaseView view)
                {
                    view.IsShowingCertMessage = false;
                }
            });
        }
    }
}

/*
 * Shows an operating-system-not-supported alert when the request flags an old or legacy OS, and
 * returns true. The legacy text is used for devices that cannot get newer app versions. Unlike the
 * app-version handlers, it takes no completion handler.
 */
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Droid.Builders;

namespace Dradanor.Mobile.App.Droid.Handlers
{
    public class OsVersionHandler : BaseHandler<bool, VersionHandlerRequest>
    {
        private const string Title = "Operating System Not Supported";
        private const string Message = "This version of your device's operating system is no longer supported. Please update your operating system to keep getting updates of the app.";
        private const string LegacyMessage = "Your device's operating system is no longer supported, and this device cannot install newer versions of the app. Please use a device with a newer operating system to keep getting updates.";
        private const string Ok = "OK";

        private readonly IAlertBuilder _alertBuilder;

        public OsVersionHandler(IHandler<bool, VersionHandlerRequest> successorHandler, IAlertBuilder alertBuilder)
            : base(successorHandler)
        {
            _alertBuilder = alertBuilder;
        }

        public override bool CanHandleRequest(VersionHandlerRequest request)
        {
            return request.IsOsVersion || request.IsOsLegacyVersion;
        }

        protected override bool HandleRequest(VersionHandlerRequest request)
        {
            // The OK button has no action, so pressing it only closes the alert and nothing more
            // runs from this handler.
            _alertBuilder.Show(request.Context, Title, request.IsOsLegacyVersion ? LegacyMessage : Message, Ok, null);
            return true;
        }
    }
}

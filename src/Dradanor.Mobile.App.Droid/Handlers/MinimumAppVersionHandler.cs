/*
 * Handles the required-update step of the version-check chain. When the request flags that the
 * running version is below the minimum, it shows an alert with one button and returns true. On
 * normal devices the button opens the store. On legacy devices, which cannot install newer
 * versions, it only acknowledges. Either way, the button's action then continues with the base
 * class's handling.
 */
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces.Device;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Droid.Builders;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Handlers
{
    public class MinimumAppVersionHandler : BaseCompletionHandler<bool, VersionHandlerRequest>
    {
        private const string Title = "Update Required";
        private const string Message = "This version of the app is no longer supported. Please upgrade to version {0} to keep using the app.";
        private const string LegacyMessage = "This version of the app is no longer supported, and newer versions cannot be installed on this device's operating system. Please update your operating system to keep using the app.";
        private const string Ok = "OK";

        private readonly IAlertBuilder _alertBuilder;

        public MinimumAppVersionHandler(IHandler<bool, VersionHandlerRequest> successorHandler, IHandler<bool, VersionHandlerRequest> completionHandler, IAlertBuilder alertBuilder)
            : base(successorHandler, completionHandler)
        {
            _alertBuilder = alertBuilder;
        }

        public override bool CanHandleRequest(VersionHandlerRequest request)
        {
            return request.IsMinimumAppVersion || request.IsMinimumAppLegacyVersion;
        }

        protected override bool HandleRequest(VersionHandlerRequest request)
        {
            if (request.IsMinimumAppLegacyVersion)
            {
                // The legacy message has no version placeholder, so it is used without formatting.
                _alertBuilder.Show(request.Context, Title, LegacyMessage, Ok, () => base.HandleRequest(request));
            }
            else
            {
                // Only an Upgrade button is offered, and the dialog is not cancelable, so it
                // cannot be dismissed without upgrading.
                _alertBuilder.Show(request.Context, Title, string.Format(Message, request.CurrentSupportedAppVersion),
                    request.Upgrade, () => Upgrade(request));
            }

            // Returns true at once; the base handling runs only after the button is pressed.
            return true;
        }

        private void Upgrade(VersionHandlerRequest request)
        {
            Mvx.IoCProvider.Resolve<IWebBrowserService>().OpenWebPage(Mvx.IoCProvider.Resolve<IDeviceConfig>().AppStoreLink);
            base.HandleRequest(request);
        }
    }
}

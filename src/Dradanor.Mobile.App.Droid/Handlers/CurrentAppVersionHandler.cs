/*
 * Handles the optional-update step of a version-check handler chain. When the request flags a
 * newer current version, it shows an alert and returns true. Normal devices get Upgrade and Leave
 * Me Alone buttons. Legacy devices cannot install the newer version, so they get only Leave Me
 * Alone and a message asking for an OS update. Each button's action then continues with the base
 * class's HandleRequest, so the chain resumes only after the user has chosen.
 */
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces.Device;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Droid.Builders;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Handlers
{
    public class CurrentAppVersionHandler : BaseCompletionHandler<bool, VersionHandlerRequest>
    {
        private const string Title = "Update Available";
        private const string Message = "Version {0} of the app is available. Upgrade now to get the latest features and fixes.";
        private const string LegacyMessage = "Version {0} of the app is available, but it cannot be installed on this device's operating system. Update your operating system to get it.";

        private readonly IAlertBuilder _alertBuilder;

        public CurrentAppVersionHandler(IHandler<bool, VersionHandlerRequest> successorHandler, IHandler<bool, VersionHandlerRequest> completionHandler, IAlertBuilder alertBuilder)
            : base(successorHandler, completionHandler)
        {
            _alertBuilder = alertBuilder;
        }

        public override bool CanHandleRequest(VersionHandlerRequest request)
        {
            // Either flag is enough, so this one handler covers both the legacy and non-legacy
            // cases.
            return request.IsCurrentAppVersion || request.IsCurrentAppLegacyVersion;
        }

        protected override bool HandleRequest(VersionHandlerRequest request)
        {
            if (request.IsCurrentAppLegacyVersion)
            {
                _alertBuilder.Show(request.Context, Title, string.Format(LegacyMessage, request.CurrentSupportedAppVersion),
                    request.LeaveMeAlone, () => LeaveMeAlone(request));
            }
            else
            {
                _alertBuilder.Show(request.Context, Title, string.Format(Message, request.CurrentSupportedAppVersion),
                    request.Upgrade, () => Upgrade(request),
                    request.LeaveMeAlone, () => LeaveMeAlone(request));
            }

            // Returns true as soon as the alert is shown, before the user answers; the follow-up
            // runs later from the button actions.
            return true;
        }

        /// <summary>
        /// Resolves the browser service and the device's store link from the container, opens the
        /// link, then continues with the base handling.
        /// </summary>
        private void Upgrade(VersionHandlerRequest request)
        {
            Mvx.IoCProvider.Resolve<IWebBrowserService>().OpenWebPage(Mvx.IoCProvider.Resolve<IDeviceConfig>().AppStoreLink);
            base.HandleRequest(request);
        }

        private void LeaveMeAlone(VersionHandlerRequest request)
        {
            // Passes the offered version to the request's callback, if one is set, before
            // continuing.
            request.LeaveMeAloneAction?.Invoke(request.CurrentSupportedAppVersion);
            base.HandleRequest(request);
        }
    }
}

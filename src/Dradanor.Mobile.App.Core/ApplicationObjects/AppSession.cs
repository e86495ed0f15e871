/*
 * Holds the signed-in user's state for the running app and ends it on explicit logout or on idle
 * timeout across backgrounding. AppBackgrounded records when the app left the foreground.
 * AppResumed compares the gap with the configured idle timeout and logs out with the expired flag
 * once it is reached. Every logout clears the user data, stops the timeout service and publishes a
 * LoggedInMessage.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Login;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using Dradanor.Mobile.App.Core.Models.Settings;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class AppSession
    {
        private AuthResponse _authResponse;
        private DateTime? _backgroundedAt;

        /// <summary>
        /// Setting the response also refreshes Username from its ID token, so assigning null clears
        /// both.
        /// </summary>
        public AuthResponse AuthResponse
        {
            get => _authResponse;
            set
            {
                _authResponse = value;
                Username = ReadUsername(value?.id_token);
            }
        }

        public string Username { get; private set; }

        public MemberSummaryModel MemberSummary { get; set; }

        public ActiveMemberSummary ActiveMember { get; set; }

        public CompleteMemberSummary CompleteMember { get; set; }

        public ServiceAvailabilityModel ServiceAvailability { get; set; }

        public bool LoggedIn { get; set; }

        public bool IsLoginStart { get; set; }

        public bool Nonlinkeduser { get; set; }

        public bool PromptUserDifferentPlan { get; set; } = true;

        public bool VersionHasBeenChecked { get; set; }

        public string DeviceType { get; set; }

        public int ActivityCount { get; set; }

        public bool AlertShowing { get; set; }

        public void Logout()
        {
            Logout(false);
        }

        public void AppBackgrounded()
        {
            if (!LoggedIn)
                return;

            // An Instant timeout logs out at once. Any other timeout stores the time for
            // AppResumed and restarts the timeout service.
            if (GetIdleTimeOut() == IdleTimeOut.Instant)
            {
                Logout(true);
                return;
            }

            _backgroundedAt = DateTime.UtcNow;
            Mvx.IoCProvider.Resolve<ISessionTimeoutService>().Restart();
        }

        public void AppResumed()
        {
            // The stored time is taken and cleared before the login check, so a stale value is not
            // carried into a later session.
            var backgroundedAt = _backgroundedAt;
            _backgroundedAt = null;

            if (!LoggedIn)
                return;

            // The timeout's numeric value is read as minutes. With a value of 5, a 6-minute gap
            // logs out as expired, while a 4-minute gap only restarts the timer. When no time was
            // stored, no check is made.
            if (backgroundedAt.HasValue && DateTime.UtcNow - backgroundedAt.Value >= TimeSpan.FromMinutes((int)GetIdleTimeOut()))
            {
                Logout(true);
                return;
            }

            Mvx.IoCProvider.Resolve<ISessionTimeoutService>().Restart();
        }

        /// <summary>
        /// Server revocation runs only when tokens exist, is not awaited and is only logged if it
        /// faults, so local state resets immediately. ServiceAvailability, VersionHasBeenChecked,
        /// DeviceType, ActivityCount and AlertShowing keep their values.
        /// </summary>
        private void Logout(bool sessionExpired)
        {
            if (AuthResponse != null)
            {
                Mvx.IoCProvider.Resolve<IAuthenticationService>().ClearSession()
                    .ContinueWith(task => task.Exception.LogError("Revoking the session failed."), TaskContinuationOptions.OnlyOnFaulted);
            }

            AuthResponse = null;
            MemberSummary = null;
            ActiveMember = null;
            CompleteMember = null;
            LoggedIn = false;
            IsLoginStart = false;
            Nonlinkeduser = false;
            PromptUserDifferentPlan = true;
            _backgroundedAt = null;

            Mvx.IoCProvider.Resolve<ISessionTimeoutService>().Stop();
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new LoggedInMessage(this, false, sessionExpired));
        }

        /// <summary>
        /// Loads app settings on first use when none are present, expecting that call to fill
        /// AppConfig.SettingsModel before it is read.
        /// </summary>
        private static IdleTimeOut GetIdleTimeOut()
        {
            var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
            if (appConfig.SettingsModel == null)
            {
                Mvx.IoCProvider.Resolve<IAppSettingsService>().InititalizeAppSettings();
            }

            return appConfig.SettingsModel.IdleTimeOut;
        }

        /// <summary>
        /// Returns null for an empty or unreadable token. Otherwise it uses the preferred_username
        /// claim and falls back to the subject claim.
        /// </summary>
        private static string ReadUsername(string idToken)
        {
            var handler = new JwtSecurityTokenHandler();
            if (string.IsNullOrEmpty(idToken) || !handler.CanReadToken(idToken))
                return null;

            var claims = handler.ReadJwtToken(idToken).Claims.ToList();
            return (claims.FirstOrDefault(c => c.Type == "preferred_username") ?? claims.FirstOrDefault(c => c.Type == JwtRegisteredClaimNames.Sub))?.Value;
        }
    }
}

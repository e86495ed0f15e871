/*
 * Runs an idle-timeout countdown and logs the session out when it finishes. Start cancels any
 * earlier countdown, reads the idle timeout setting, and starts a single countdown of that many
 * minutes. If app settings are not loaded yet, it initialises them first. Restart re-arms the
 * countdown only while the service is marked running. When a countdown finishes, the session is
 * logged out, and a toast appears only if the user had been logged in.
 */
using System;
using Android.Content;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Settings;
using Dradanor.Mobile.App.Droid.Helpers;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidSessionService : ISessionTimeoutService
    {
        private const string SessionExpiredMessage = "Your session has expired. Please log in again.";

        private readonly Context _context;
        private DroidCountDown _countDown;

        public DroidSessionService(Context context)
        {
            _context = context;
        }

        public bool ServiceRunning { get; set; }

        public void Start()
        {
            Stop();
            ServiceRunning = true;

            var idleTimeOut = GetIdleTimeOut();
            // With the Instant setting no countdown is created, yet ServiceRunning stays true, so
            // Restart keeps calling Start.
            if (idleTimeOut == IdleTimeOut.Instant)
            {
                return;
            }

            // The enum value is read as minutes. For example, 5 gives 300000 milliseconds, which
            // is used as both the total time and the tick interval.
            var idleMillis = (long)TimeSpan.FromMinutes((int)idleTimeOut).TotalMilliseconds;
            var countDown = new DroidCountDown(idleMillis, idleMillis);
            countDown.Finish += () => SessionExpired(countDown);
            _countDown = countDown;
            countDown.Start();
        }

        public void Stop()
        {
            _countDown?.Cancel();
            _countDown = null;
            ServiceRunning = false;
        }

        public void Restart()
        {
            if (ServiceRunning)
            {
                Start();
            }
        }

        private void SessionExpired(DroidCountDown countDown)
        {
            // A finish from a countdown that Stop or a later Start has already replaced is
            // ignored.
            if (_countDown != countDown)
            {
                return;
            }

            _countDown = null;
            ServiceRunning = false;

            var appSession = Mvx.IoCProvider.Resolve<AppSession>();
            var wasLoggedIn = appSession.LoggedIn;
            appSession.Logout();

            if (wasLoggedIn)
            {
                Toast.MakeText(_context, SessionExpiredMessage, ToastLength.Long).Show();
            }
        }

        private static IdleTimeOut GetIdleTimeOut()
        {
            var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
            if (appConfig.SettingsModel == null)
            {
                Mvx.IoCProvider.Resolve<IAppSettingsService>().InititalizeAppSettings();
            }

            return appConfig.SettingsModel.IdleTimeOut;
        }
    }
}

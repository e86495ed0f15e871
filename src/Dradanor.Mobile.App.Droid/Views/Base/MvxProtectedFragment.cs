/*
 * Base fragment for screens that need a logged-in user. It subscribes to LoggedInMessage at
 * construction and on every resume, and it drops the subscription in OnStop. It publishes
 * NavigateHomeMessage when a ProtectedViewModel reports a logout or when it resumes without a
 * login, and a visible BaseView activity handles that message by navigating up.
 */
using Android.OS;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Droid.Views.Base
{
    public class MvxProtectedFragment : BaseFragment
    {
        private MvxSubscriptionToken _loggedInToken;

        public MvxProtectedFragment()
            : base()
        {
            SubscribeToMessengers();
        }

        /// <summary>
        /// Reads the login state from the AppSession resolved from the IoC container on each
        /// access.
        /// </summary>
        public bool IsLoggedIn => Mvx.IoCProvider.Resolve<AppSession>().LoggedIn;

        private void SubscribeToMessengers()
        {
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            // ??= prevents a second subscription when OnResume runs after the constructor has
            // already subscribed.
            _loggedInToken ??= messenger.SubscribeOnMainThread<LoggedInMessage>(HandleLoggedInMessage);
        }

        private void UnSubscribeToMessengers()
        {
            // Disposing ends the subscription, and clearing the field lets the next OnResume
            // subscribe again.
            _loggedInToken?.Dispose();
            _loggedInToken = null;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public void HandleLoggedInMessage(LoggedInMessage message)
        {
            // Reacts only to logouts whose sender is exactly a ProtectedViewModel; a sender of a
            // subclass fails the GetType comparison.
            if (!message.LoggedIn && message.Sender.GetType() == typeof(ProtectedViewModel))
            {
                GoHome();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void GoHome()
        {
            "Go home".LogInfo();
            Mvx.IoCProvider.Resolve<IMvxMessenger>()
               .Publish(new NavigateHomeMessage(this));
        }

        public override void OnStop()
        {
            base.OnStop();
            // While stopped, the fragment receives no login messages; OnResume checks the login
            // state directly instead.
            UnSubscribeToMessengers();
        }

        public override void OnResume()
        {
            "ProtectedFragment.OnResume".LogInfo();

            SubscribeToMessengers();

            base.OnResume();

            var loginStatus = IsLoggedIn ? "Logged In" : "Not Logged in so go home";
            loginStatus.LogInfo();

            // Catches a logout that happened while the fragment was stopped.
            if (!IsLoggedIn)
            {
                GoHome();
            }
        }
    }
}

/*
 * Base activity for screens that need a logged-in user. It publishes NavigateHomeMessage when a
 * logout arrives while it is visible, or when it resumes with no login, and relies on BaseView's
 * handler to navigate up.
 */
using Android.OS;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Droid.Views.Base
{
    public class ProtectedView : BaseView
    {
        public bool IsLoggedIn => ViewModelBase.AppSession.LoggedIn;

        protected override void HandleLogin(LoggedInMessage obj)
        {
            base.HandleLogin(obj);

            // base.HandleLogin refreshes the menu first; only a logout seen by the visible
            // activity sends the user home.
            if (!IsVisible || obj.LoggedIn) return;
            GoHome();
        }

        private void GoHome()
        {
            ExtensionMethods.LogInfo("Go home");

            Mvx.IoCProvider.Resolve<IMvxMessenger>()
               .Publish(new NavigateHomeMessage(this));
        }

        protected override void OnResume()
        {
            ExtensionMethods.LogInfo("ProtectedView.OnResume");

            // base.OnResume sets IsVisible, so this activity's own HandleNavigateHome acts on the
            // message published below.
            base.OnResume();

            if (!IsLoggedIn)
            {
                ExtensionMethods.LogInfo("Not Logged in so go home");
                GoHome();
            }
            else
            {
                ExtensionMethods.LogInfo("Logged In");
            }
        }
    }
}

/*
 * Base activity for the app's screens. Its constructor subscribes to app-wide messenger messages
 * (login changes, go-home, alerts, certificate pinning, service outages), and it reacts to them on
 * the main thread. Most reactions depend on IsVisible, which OnResume sets and OnPause clears.
 * OnCreate binds a progress dialog to the view model's IsBusy. OnStart and OnStop keep a shared
 * activity count that tells when the whole app moves to the foreground or background. The options
 * menu and the analytics helpers are shared by subclasses, and subscriptions are released in
 * OnDestroy.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Droid.Factories;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Services;
using Dradanor.Mobile.App.Droid.Views.ContactUs;
using Dradanor.Mobile.App.Droid.Views.Help;
using Dradanor.Mobile.App.Droid.Views.Main;
using Dradanor.Mobile.App.Droid.Views.Settings;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using AlertDialog = Android.App.AlertDialog;

namespace Dradanor.Mobile.App.Droid.Views.Base
{
    public class BaseView : MvxActivity
    {
        /// <summary>
        /// Tokens are kept in fields because the MvvmCross messenger holds subscribers weakly by
        /// default; dropping a token ends its subscription.
        /// </summary>
        private MvxSubscriptionToken _loginToken;
        private MvxSubscriptionToken _navigateHome;
        private MvxSubscriptionToken _alertToken;
        private MvxSubscriptionToken _dataLoadedToken;
        private MvxSubscriptionToken _certPinningToken;
        private MvxSubscriptionToken _serviceUnavailableToken;
        /// <summary>
        /// Null when the bound view model is not a BaseViewModel, and most members below
        /// dereference it.
        /// </summary>
        protected BaseViewModel ViewModelBase => ViewModel as BaseViewModel;
        /// <summary>
        /// Defaults to the runtime class name; OnResume reports it as the screen_view name.
        /// </summary>
        protected string ScreenName;
        protected bool IsAppWentToBackground;
        protected bool IsWindowFocused;
        protected bool IsVisible;
        protected bool IsBackPressed;
        protected ConnectivityServiceDialog ConnectivityDialog;

        /// <summary>
        /// Optional back handler: returning true consumes the press, and returning false lets the
        /// default back navigation run.
        /// </summary>
        public Func<bool> BackPressed;

        private BindableProgressDialog _dialog;

        /// <summary>
        /// Subscribing in the constructor, before OnCreate, means messages published while the
        /// activity is starting are already received.
        /// </summary>
        public BaseView()
        {
            SubscribeToMessaging();
            ScreenName = GetType().Name;
        }

        public bool IsShowingCertMessage { get; set; }

        protected void OpenAlert(string title, string message)
        {
            var okAlertDialog = new AlertDialog.Builder(this);
            okAlertDialog.SetTitle(title)
                         .SetMessage(message)
                         .SetPositiveButton("OK", (s, ev) => { })
                         .Show();
        }

        private void SubscribeToMessaging()
        {
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            // ??= leaves existing subscriptions in place, so a repeated call does not subscribe
            // twice.
            _loginToken ??= messenger.SubscribeOnMainThread<LoggedInMessage>(HandleLogin);
            _navigateHome ??= messenger.SubscribeOnMainThread<NavigateHomeMessage>(HandleNavigateHome);
            _dataLoadedToken ??= messenger.SubscribeOnMainThread<DataLoadedMessage>(HandleDataLoaded);
            _alertToken ??= messenger.SubscribeOnMainThread<AlertMessage>(HandleAlertMessage);
            _certPinningToken ??= messenger.SubscribeOnMainThread<CertificatePinningMessage>(HandleCertificatePinningMessage);
            _serviceUnavailableToken ??= messenger.SubscribeOnMainThread<ServiceUnavailableMessage>(HandleServiceUnavailableMessage);
        }

        private void HandleCertificatePinningMessage(CertificatePinningMessage obj)
        {
            // Only the first pinning message opens an alert; later ones are ignored until
            // IsShowingCertMessage is set back to false.
            if (IsShowingCertMessage) return;
            IsShowingCertMessage = true;
            // The factory is given this activity as the Context to build the alert on.
            Mvx.IoCProvider.Resolve<ICertificatePinningAlertFactory>().Create(new Core.Handlers.AlertHandlerRequest
                                                                              {
                                                                                  Context = this
                                                                              });
        }

        /// <summary>
        /// Called from OnDestroy; ?. skips tokens that are already null.
        /// </summary>
        private void UnSubscribeToMessaging()
        {
            _loginToken = _loginToken?.Unsubscribe<LoggedInMessage>();
            _navigateHome = _navigateHome?.Unsubscribe<NavigateHomeMessage>();
            _dataLoadedToken = _dataLoadedToken?.Unsubscribe<DataLoadedMessage>();
            _alertToken = _alertToken?.Unsubscribe<AlertMessage>();
            _certPinningToken = _certPinningToken?.Unsubscribe<CertificatePinningMessage>();
            _serviceUnavailableToken = _serviceUnavailableToken?.Unsubscribe<ServiceUnavailableMessage>();
        }

        private void HandleServiceUnavailableMessage(ServiceUnavailableMessage obj)
        {
            // Only the visible activity shows the outage alert, so several open activities do not
            // each show one.
            if (IsVisible)
            {
                OpenAlert(obj.Title, obj.Message);
            }
        }

        protected virtual void HandleNavigateHome(NavigateHomeMessage obj)
        {
            ExtensionMethods.LogInfo("base.HandleNavigateHome Fired");

            if (!IsVisible)
            {
                return;
            }

            // Moves up to this activity's declared parent; activities that are not visible ignore
            // the message.
            AndroidX.Core.App.NavUtils.NavigateUpFromSameTask(this);
        }

        private void HandleAlertMessage(AlertMessage obj)
        {
            // AppSession.AlertShowing is shared by all activities, so only one alert is shown at a
            // time, and alerts that arrive while one is open are dropped.
            if (!IsVisible || ViewModelBase.AppSession.AlertShowing)
                return;

            var alert = new AlertDialog.Builder(this).Create();
            alert.SetTitle(obj.Title);
            alert.SetMessage(obj.Message);
            // A logoff alert logs the user out when OK is tapped; both kinds of alert clear
            // AlertShowing so the next alert can appear.
            if (obj.Logoff)
            {
                //Show alert and log off user
                alert.SetButton2("OK", (sender, args) =>
                                       {
                                           //User agreed to logged out!
                                           Mvx.IoCProvider.Resolve<AppSession>().Logout();
                                           ViewModelBase.AppSession.AlertShowing = false;
                                           alert.Hide();
                                           alert = null;
                                       });
            }
            else
            {
                alert.SetButton2("OK", (sender, args) =>
                                       {
                                           //User agreed to dimiss!
                                           ViewModelBase.AppSession.AlertShowing = false;
                                           alert.Hide();
                                           alert = null;
                                       });
            }

            // Set before Show, so any message handled after this point sees an alert as already
            // showing.
            ViewModelBase.AppSession.AlertShowing = true;
            alert.Show();
        }

        protected virtual void HandleLogin(LoggedInMessage obj)
        {
            ExtensionMethods.LogInfo("BaseView.HandleLogin");
            // Rebuilds the options menu so the Log Out item matches the new login state.
            InvalidateOptionsMenu();
        }

        protected virtual void HandleDataLoaded(DataLoadedMessage obj)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Initialises the MAUI platform layer with this activity and its saved state.
            Platform.Init(this, bundle);

            // Prevent user from capturing screen shots / sensitive data
            Window.SetFlags(Android.Views.WindowManagerFlags.Secure,
                            Android.Views.WindowManagerFlags.Secure);

            _dialog = new BindableProgressDialog(this);
            var set = this.CreateBindingSet<BaseView, BaseViewModel>();
            // The dialog's Visible property follows the view model's IsBusy through MvvmCross
            // binding.
            set.Bind(_dialog).For(p => p.Visible).To(vm => vm.IsBusy);
            set.Apply();

            // Connectivity is checked only here, when the activity is created; a connection lost
            // later does not open this dialog from this class.
            if (!ViewModelBase.HasConnectivity())
            {
                ConnectivityDialog = new ConnectivityServiceDialog(this);
                ConnectivityDialog.Show();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Cleared so that message handlers treat this activity as no longer on screen.
            IsVisible = false;
        }

        protected override void OnResume()
        {
            ExtensionMethods.LogInfo("BaseView.OnResume");
            base.OnResume();
            IsVisible = true;
            // Refreshes login-dependent menu items after the user returns to this screen.
            InvalidateOptionsMenu();

            // Every resume counts as a screen view, including a return from another screen.
            SendAnalyticsViewName(ScreenName);
        }

        public override void OnBackPressed()
        {
            // With no handler set, the default back behaviour applies.
            if (BackPressed == null)
            {
                base.OnBackPressed();
                return;
            }

            // For example, a handler that closes an open panel and returns true keeps the
            // activity; one that returns false lets it finish as usual.
            if (!BackPressed())
                base.OnBackPressed();
        }

        //Issue with Android standard way of figuring out whether app went to the background
        //Following three functions are Android recommended way to track app state in the background.
        protected override void OnStart()
        {
            base.OnStart();
            // ActivityCount on the shared AppSession counts started activities across the app.
            // When moving from A to B, B starts (count 2) before A stops (count 1). So the count
            // reaches 0, and AppBackgrounded runs, only when no activity is visible, and the first
            // start from 0 runs AppResumed.
            ViewModelBase.AppSession.ActivityCount++;
            if (ViewModelBase.AppSession.ActivityCount == 1)
            {
                ApplicationWillEnterForeground();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModelBase.AppSession.ActivityCount--;
            if (ViewModelBase.AppSession.ActivityCount == 0)
            {
                ApplicationDidEnterBackground();
            }
        }

        private void ApplicationWillEnterForeground()
        {
            ViewModelBase.AppSession.AppResumed();
        }

        private void ApplicationDidEnterBackground()
        {
            ViewModelBase.AppSession.AppBackgrounded();
        }

        protected override void OnDestroy()
        {
            // Releases the messenger subscriptions so a destroyed activity no longer handles
            // messages.
            UnSubscribeToMessaging();
            // Clears the shared flag in case this activity is destroyed while its alert is open,
            // which would otherwise block alerts in every activity.
            ViewModelBase.AppSession.AlertShowing = false;
            base.OnDestroy();
        }

        #region Options Menu

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Each screen leaves out the item that leads to itself. The third Add argument sets
            // the display order, so Log Out (100) is always last.
            if (GetType() != typeof(MainView))
                menu.Add(0, 0, 0, "Home");

            if (GetType() != typeof(AppSettingsView))
                menu.Add(0, 1, 5, "Settings");

            if (GetType() != typeof(ContactUsView))
                menu.Add(0, 3, 10, "Contact Us");

            // Help and the two notice items are added on every screen.
            menu.Add(0, 2, 15, "Help");

            if (GetType() != typeof(FaqView))
                menu.Add(0, 5, 20, "FAQ");

            menu.Add(0, 6, 21, "Nondiscrimination Notice");
            menu.Add(0, 7, 22, "Language Assistance");

            // Log Out appears only while a user is logged in; HandleLogin and OnResume call
            // InvalidateOptionsMenu so this is checked again.
            if (ViewModelBase.AppSession.LoggedIn)
                menu.Add(0, 4, 100, "Log Out");

            return true;
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // The cases match the item ids set in OnCreateOptionsMenu (0 Home, 1 Settings, 2 Help,
            // 3 Contact Us, 4 Log Out, 5 FAQ, 6 Nondiscrimination Notice, 7 Language Assistance),
            // so changing an id there needs the same change here.
            switch (item.ItemId)
            {
                case 0:
                    ViewModelBase.DoHome();
                    return true;
                case 1:
                    ViewModelBase.DoSettings();
                    return true;
                case 2:
                    ViewModelBase.DoHelp();
                    return true;
                case 3:
                    ViewModelBase.DoContactUs();
                    return true;
                case 4:
                    ViewModelBase.LogoutCommand.Execute();
                    return true;
                case 5:
                    ViewModelBase.DoFaq();
                    return true;
                case 6:
                    ViewModelBase.DoNondiscrimniation();
                    return true;
                case 7:
                    ViewModelBase.DoLanguage();
                    return true;
            }

            // Any other id goes to the default handling.
            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Analytics Methods

        protected void SendAnalyticsEvent(string category, string action, string label)
        {
            // AppAnalytics turns this into an event named category, with one parameter named
            // action whose value is label.
            AppAnalytics.GetInstance()
                        .SendEvent(category, action, label);
        }

        protected void SendAnalyticsViewName(string viewName)
        {
            // Sends a screen_view event whose screen_name parameter holds the converted view name.
            var screenName = viewName.CamelToRegularCase();
            SendAnalyticsEvent("screen_view", "screen_name", screenName);
        }

        protected void AnalyticsButtonHandler(object sender, EventArgs args)
        {
            var analyticsPresenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();

            var category = analyticsPresenter.AnalyticsButtonPress;
            var action = "";
            var label = "";

            // A sender that is not a Button sends nothing.
            if (!(sender is Button button))
                return;

            // For example, btnHP_CallUs gives category AnalyticsButtonPress, parameter
            // AnalyticsPhoneCall and value "Contact Us". Any other button id leaves action and
            // label empty, and the event is still sent with an empty parameter name and value.
            switch (button.Id)
            {
                case Resource.Id.btnSecureInquiry:
                    action = analyticsPresenter.AnalyticsSecureInquiry;
                    label = "Submit Secure Inquiry";
                    break;
                case Resource.Id.btnHP_CallUs:
                    action = analyticsPresenter.AnalyticsPhoneCall;
                    label = "Contact Us";
                    break;
            }

            SendAnalyticsEvent(category, action, label);
        }

        #endregion
    }
}

/*
 * Gives the app's MvvmCross fragments shared behaviour. Construction subscribes to login and
 * data-loaded messages on the main thread and names the screen after the runtime type. OnCreate
 * attaches an optional back-press handler and warns when offline. OnResume subscribes again if
 * needed and reports a screen view, and OnDestroy drops both subscriptions. Subclasses call
 * SetupDefaultBindings while creating their view and use the analytics helpers.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Services;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Droid.Views.Base
{
    /// <summary>
    /// Exposes the inherited ViewModel cast to TViewModel; a view model of another type makes the
    /// getter throw InvalidCastException.
    /// </summary>
    public abstract class BaseFragment<TViewModel> : BaseFragment
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
    public abstract class BaseFragment : MvxFragment
    {
        /// <summary>
        /// Stays null until a subclass calls SetupDefaultBindings.
        /// </summary>
        protected BindableProgressDialog _progressDialog;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _loginToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _dataLoadedToken;
        /// <summary>
        /// Subclass constructors run after this one and may overwrite the type-name default; the
        /// value is reported as a screen view on each resume.
        /// </summary>
        protected string ScreenName;
        /// <summary>
        /// Attached only in OnCreate, so a subclass must assign it before then, for example in its
        /// constructor.
        /// </summary>
        protected System.Func<bool> OnBackPressed;
        protected ConnectivityServiceDialog ConnectivityDialog;
        protected BaseFragment()
        {
           // Subscribing here lets messages arrive before the fragment is created; the ??= guards
           // stop OnResume from subscribing a second time.
           SubscribeToMessengers();
            ScreenName = GetType().Name;
        }

        protected void OpenAlert(string title, string message)
        {
           new AndroidX.AppCompat.App.AlertDialog.Builder(Activity)
           .SetTitle(title)
           .SetMessage(message)
          .SetPositiveButton("OK", (s,ev) =>
          {
          })
          .Show();
        }

        public virtual string Title => "Dradanor";

        private void SubscribeToMessengers()
        {
            // The ??= subscribes only when a token is null, so repeated calls keep one
            // subscription per message type.
            var messager = Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();
            _loginToken ??= messager.SubscribeOnMainThread<LoggedInMessage>(HandleLogin);
            _dataLoadedToken ??= messager.SubscribeOnMainThread<DataLoadedMessage>(HandleDataLoaded);
        }
        /// <summary>
        /// Empty hooks for subclasses; the messages are delivered on the main thread.
        /// </summary>
        protected virtual void HandleLogin(LoggedInMessage obj) { }

        protected virtual void HandleDataLoaded(DataLoadedMessage obj) { }




        private void UnSubscribeToMessengers()
        {
            // Each result is written back into its field, which the ??= in SubscribeToMessengers
            // checks before subscribing again.
            _loginToken = _loginToken?.Unsubscribe<LoggedInMessage>();
            _dataLoadedToken = _dataLoadedToken?.Unsubscribe<DataLoadedMessage>();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
            }
            catch (System.InvalidOperationException)
            {
                //do not want to crash if loading from views
            }

            // The handler is added only when the host is a BaseView and OnBackPressed is already
            // set.
            if ((Activity as BaseView)!=null)
            {
                var activity = (Activity as BaseView);
                if (OnBackPressed != null)
                {
                    activity.BackPressed += OnBackPressed;
                }
            }
           // If the connectivity service reports no connection when the fragment is created, a
           // dialog is shown over the host activity and kept in ConnectivityDialog.
           if(!Mvx.IoCProvider.Resolve<IConnectivityService>().IsConnected)
           {
                ConnectivityDialog = new ConnectivityServiceDialog(Activity);
                ConnectivityDialog.Show(null,null);
           }
        }

        public override void OnResume()
        {
            "BaseFragment.OnResume".LogInfo();
            SubscribeToMessengers();
            base.OnResume();
            SendAnalyticsViewName(ScreenName);
        }
        public override void OnDestroy()
        {
            UnSubscribeToMessengers();
            base.OnDestroy();
        }

        /// <summary>
        /// Makes the progress dialog follow the view model's IsBusy; the binding set is typed on
        /// BaseViewModel, so the view model is expected to derive from it.
        /// </summary>
        protected void SetupDefaultBindings(LayoutInflater inflater)
        {
            _progressDialog = new BindableProgressDialog(inflater.Context);
            var bindingSet = this.CreateBindingSet<BaseFragment, BaseViewModel>();
            bindingSet.Bind(_progressDialog).For(p => p.Visible).To(vm => vm.IsBusy);
            bindingSet.Apply();
        }
        protected void SendAnalyticsEvent(string category, string action, string label)
        {
            AppAnalytics.GetInstance().SendEvent(category, action, label);
        }

        protected void SendAnalyticsViewName(string viewName)
        {
            // Sent with category "screen_view" and action "screen_name", and with the name passed
            // through CamelToRegularCase as the label.
            SendAnalyticsEvent("screen_view", "screen_name", viewName.CamelToRegularCase());
        }

        protected void AnalyticsButtonHandler(object sender, System.EventArgs args)
        {
            var generalPresenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();
            var analyticsCategory = generalPresenter.AnalyticsButtonPress;
            var analyticsValue = "";
            var analyticsLabel = "";
            if (!(sender is Button button))
            {
                return;
            }

            // A button with any other id still sends an event, with the button-press category and
            // an empty action and label.
            switch (button.Id)
            {
                case Resource.Id.secure_inquiry_button:
                    analyticsValue = generalPresenter.AnalyticsSecureInquiry;
                    analyticsLabel = "Submit Secure Inquiry";
                    break;
                case Resource.Id.btn_contactus:
                    analyticsValue = generalPresenter.AnalyticsPhoneCall;
                    analyticsLabel = "Contact Us";
                    break;
            }
            SendAnalyticsEvent(analyticsCategory, analyticsValue, analyticsLabel);
        }
    }
}

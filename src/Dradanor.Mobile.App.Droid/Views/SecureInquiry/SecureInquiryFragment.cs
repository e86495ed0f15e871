/*
 * Shows the secure inquiry form as a bound fragment, and shows a confirmation dialog when the view
 * model reports a ShowDialog change. OnCreateView inflates the layout through MvvmCross binding
 * and hooks the send button to the base class's analytics handler. It then subscribes weakly to
 * the view model's property changes and calls Update. PropertyChanged builds an alert whose
 * wording depends on EmailResponse. Pressing OK finishes the hosting activity.
 */
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using Dradanor.Mobile.App.Droid.ApplicationObjects;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;

namespace Dradanor.Mobile.App.Droid.Views.SecureInquiry
{
    public class SecureInquiryFragment : MvxProtectedFragment
    {
        /// <summary>
        /// Typed view model cache, filled on the first read of ViewModel.
        /// </summary>
        private SecureInquiryFragmentViewModel _viewModel;
        private IDisposable _propertyChangedToken;
        public new SecureInquiryFragmentViewModel ViewModel
        {
            // If base.ViewModel is not a SecureInquiryFragmentViewModel the cast yields null,
            // nothing is cached, and the cast is tried again on the next read. The setter writes
            // only the base property.
            get => _viewModel ?? (_viewModel = base.ViewModel as SecureInquiryFragmentViewModel);
            set => base.ViewModel = value;
        }

        public SecureInquiryFragment()
        {
            ScreenName = "Secure Inquiry Fragment";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            SetupDefaultBindings(inflater);
            var view = this.BindingInflate(Resource.Layout.view_secureinquiry, null);
            var sendButton = view.FindViewById<Button>(Resource.Id.SendInquiryButton);
            sendButton.Click += AnalyticsButtonHandler;

            // Subscribing before Update means a ShowDialog change raised during Update is already
            // observed. The token is kept in a field because a weak subscription lasts only while
            // its token is alive.
            _propertyChangedToken = ViewModel.WeakSubscribe(PropertyChanged);
            ViewModel.Update();

            return view;
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowDialog changes matter, and a dialog opens on every such change whatever the
            // property's new value.
            if (e.PropertyName != nameof(ViewModel.ShowDialog))
                return;

            var builder = new AlertDialog.Builder(Activity);
            // With EmailResponse true the message reads "...We will respond in 1-2 business
            // days."; with false it reads "7-10".
            builder.SetMessage("Your Secure Inquiry has been received. We will respond in " + (ViewModel.EmailResponse ? "1-2" : "7-10") + " business days.")
                   .SetTitle("Thank You")
                   .SetPositiveButton("OK", OnDialogOk);
            builder.Create().Show();
        }
        private void OnDialogOk(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // OK closes the whole hosting activity, not just this fragment.
            Activity.Finish();
        }
    }
}

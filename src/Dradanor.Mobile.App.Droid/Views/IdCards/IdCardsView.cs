/*
 * Shows the member's digital ID card inside a retained MvvmCross fragment and lets the user add it
 * to Google Wallet. OnCreateView inflates one of two layouts based on the session's coverage flag.
 * OnViewCreated then refreshes the view model and shows one of three things: an inactive-member
 * layout, an unavailable-card message, or the decoded front and back card images. The wallet
 * button's click handler checks that the wallet app is installed, fetches a pass link from the
 * view model and opens it, reporting any failure through logging and an alert. Two messenger
 * subscriptions made in the constructor recreate the hosting activity when the view model
 * announces a member or summary change, and OnDestroy removes them along with the click handler.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.IdCard;
using Dradanor.Mobile.App.Droid.Services;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Droid.Views.IdCards
{
    public class IdCardsView : MvxProtectedFragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView; OnViewCreated reads child views from it and, in the
        /// inactive case, replaces it with the inactive layout.
        /// </summary>
        private View _view;
        private readonly IMvxMessenger _messenger = null;
        private readonly MvxSubscriptionToken _activeMemberMessageToken = null;
        private readonly MvxSubscriptionToken _activeContractMessageToken = null;
        private readonly AppSession _appSession = null;
        private IdCardViewModel _viewModel = null;
        /// <summary>
        /// Casts the base view model once and caches the result; it is null if the bound view model
        /// is not an IdCardViewModel.
        /// </summary>
        private IdCardViewModel ViewModel => _viewModel ?? (_viewModel = base.ViewModel as IdCardViewModel);

        private LinearLayout _addGoogleWalletLayout = null;
        /// <summary>
        /// Shared text used when the pass link comes back blank and as the first part of the alert
        /// for unexpected errors.
        /// </summary>
        private static readonly string _walletErrorMessage = "Error generating the pass for Google Wallet.  Please try again.  If this error persists, please contact DRADANOR support.";

        public override string Title => "IdCard";

        public IdCardsView()
        {
            _appSession = Mvx.IoCProvider.Resolve<AppSession>();
            ScreenName = "My ID Cards";
            // RetainInstance keeps this fragment object, and with it the messenger subscriptions,
            // across configuration changes.
            this.RetainInstance = true;
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            // Subscriptions are made in the constructor, so they last as long as the fragment
            // object; the tokens are kept in fields so OnDestroy can unsubscribe them.
            _activeMemberMessageToken = _messenger.SubscribeOnMainThread<ActiveMemberMessage>(HandleIdCardsReloadActiveMember);
            _activeContractMessageToken = _messenger.SubscribeOnMainThread<MemberSummaryUpdatedMessage>(HandleIdCardsReloadActiveContract);
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // This is async void, so the layout work below runs only after Update completes, and
            // an exception thrown here does not reach the caller.
            await ViewModel.Update();

            // These lookups use the layout from OnCreateView, before _view may be replaced in the
            // inactive branch.
            var idCardWrapper = _view.FindViewById<LinearLayout>(Resource.Id.idcardwrapper);
            var toggleButtonWrapper = _view.FindViewById<LinearLayout>(Resource.Id.idcardrotatebutton);
            if (!ViewModel.HasActiveCoverage)
            {
                //Display the inactive member view
                _view = this.BindingInflate(Resource.Layout.id_cards_view_inactive, null);
                ((ViewGroup)view).AddView(_view);
            }
            else if (ViewModel.ActiveMember == null || (ViewModel.ActiveMember.FrontImage == null && ViewModel.ActiveMember.BackImage == null))
            {
                // In the error case the card wrapper and rotate button stay visible alongside the
                // error text.
                _view.FindViewById<LinearLayout>(Resource.Id.technicalerrorwrapper).Visibility = ViewStates.Visible;
                idCardWrapper.Visibility = ViewStates.Visible;
                toggleButtonWrapper.Visibility = ViewStates.Visible;

                _view.FindViewById<TextView>(Resource.Id.technicalerrormessage).Text = "We’re sorry, but your digital member ID card is not available right now. Please try again later.";
            }
            else
            {
                idCardWrapper.Visibility = ViewStates.Visible;

                var frontImageView = _view.FindViewById<ImageView>(Resource.Id.idcardfront);
                // A null byte array gives a null bitmap, which leaves that ImageView empty;
                // DecodeByteArray also returns null for bytes it cannot decode.
                var frontImage = ViewModel.ActiveMember.FrontImage == null ? null : Android.Graphics.BitmapFactory.DecodeByteArray(ViewModel.ActiveMember.FrontImage, 0, ViewModel.ActiveMember.FrontImage.Length);
                frontImageView.SetImageBitmap(frontImage);
                var backImageView = _view.FindViewById<ImageView>(Resource.Id.idcardback);
                var backImage = ViewModel.ActiveMember.BackImage == null ? null : Android.Graphics.BitmapFactory.DecodeByteArray(ViewModel.ActiveMember.BackImage, 0, ViewModel.ActiveMember.BackImage.Length);
                backImageView.SetImageBitmap(backImage);

                // Invisible rather than Gone keeps the error wrapper's space in the layout.
                _view.FindViewById<LinearLayout>(Resource.Id.technicalerrorwrapper).Visibility = ViewStates.Invisible;
                _addGoogleWalletLayout = _view.FindViewById<LinearLayout>(Resource.Id.wrapperAddToGoogleWallet);
                // The click handler is attached only in this branch, which is why OnDestroy checks
                // the field for null before detaching it.
                _addGoogleWalletLayout.Click += AddGoogleWalletLayout_Click;
                _addGoogleWalletLayout.Visibility = ViewModel.IsDigitalIdCardFeatureEnabled ? ViewStates.Visible : ViewStates.Invisible;
                toggleButtonWrapper.Visibility = ViewStates.Visible;
            }
        }

        private async void AddGoogleWalletLayout_Click(object sender, EventArgs e)
        {
            // Starts empty so the log entry in the catch block has a value even when the failure
            // happens before the pass link is fetched.
            var googleWalletDetails = string.Empty;

            try
            {
                if (IsGoogleWalletInstalled())
                {
                    googleWalletDetails = await ViewModel.GetGoogleWalletDetails();

                    // A null, empty or whitespace-only link counts as a failure and is routed to
                    // the catch block through a WalletException.
                    if (!string.IsNullOrWhiteSpace(googleWalletDetails))
                    {
                        #pragma warning disable CS0618
                        // The string is opened by the Launcher as a URI; the analytics event below
                        // is sent only if this call does not throw.
                        await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(googleWalletDetails);
                        #pragma warning restore CS0618
                        AppAnalytics.GetInstance().SendEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsAddToWallet, Title + " - Add to Google Wallet");
                    }
                    else
                        throw new WalletException(_walletErrorMessage);
                }
                else
                {
                    // The not-installed event is recorded before the throw, so it is sent even
                    // though the user then sees the alert.
                    AppAnalytics.GetInstance().SendEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsAddToWallet, Title + " - Google Wallet Not Installed");
                    throw new WalletException("Google Wallet app is required to add the pass. Please install Google Wallet from the Play Store and then try to add the pass again.");
                }
            }
            catch (Exception ex)
            {
                var logData = new Dictionary<string, string>
            {
                { LogApplicationObject.CLASS, nameof(IdCardsView) },
                { LogApplicationObject.METHOD, nameof(AddGoogleWalletLayout_Click) },
                { "PassUrl", googleWalletDetails }
            };
                
                // Every failure, including the expected WalletException cases, is logged at Fatal
                // level with the class, the method and the pass link.
                Logger.Log(LogType.Fatal, ex, logData);
            
                var builder = new Android.App.AlertDialog.Builder(this.View.Context).Create();
                builder.SetTitle("Alert");
                // WalletException messages are already written for the user and are shown as they
                // are. Any other exception, such as a network error, shows the generic wallet
                // text, a blank line, "Details", and then the exception's own message.
                var excpeptionMessage = ex is WalletException
                ? ex.Message
                : $"{_walletErrorMessage}{Environment.NewLine}{Environment.NewLine}Details{Environment.NewLine}{ex.Message}";
                builder.SetMessage(excpeptionMessage);
                // The dialog cannot be cancelled, so it closes only through the OK button, which
                // hides it.
                builder.SetCancelable(false);
                builder.SetButton(ViewModel.GeneralPresenter.Ok, (a, args) =>
                {
                    builder.Hide();
                });
                builder.Show();
            }
        }

        private static bool IsGoogleWalletInstalled()
        {
            var pm = global::Android.App.Application.Context.PackageManager;
            try
            {
                // GetPackageInfo throws NameNotFoundException when the wallet package is not
                // installed, so reaching the next line means the package was found.
                pm?.GetPackageInfo("com.google.android.apps.walletnfcrel", global::Android.Content.PM.PackageInfoFlags.Activities);
                return true;
            }
            catch (global::Android.Content.PM.PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            int layoutId = Resource.Layout.id_cards_view;
            // Active coverage in the session selects the layout without the toggle; a null
            // session, a null member or a false flag keeps the default layout.
            if (_appSession?.ActiveMember?.HasActiveCoverage == true)
            {
                layoutId = Resource.Layout.id_cards_view_no_toggle;
            }
            _view = this.BindingInflate(layoutId, null);
            // The layout is inflated with a null parent, so it is not attached here; the framework
            // attaches the returned view.
            SetupDefaultBindings(inflater);
            return _view;
        }

        public override void OnDestroy()
        {
            // Pairs with the constructor's subscriptions so the messenger stops calling into a
            // destroyed fragment.
            _messenger.Unsubscribe<ActiveMemberMessage>(_activeMemberMessageToken);
            _messenger.Unsubscribe<MemberSummaryUpdatedMessage>(_activeContractMessageToken);
            if (_addGoogleWalletLayout != null)
            {
                _addGoogleWalletLayout.Click -= AddGoogleWalletLayout_Click;
            }
            base.OnDestroy();
        }

        private void HandleIdCardsReloadActiveMember(ActiveMemberMessage obj)
        {
            // Only messages sent by an IdCardViewModel are handled; the exact-type comparison also
            // ignores senders of derived types.
            if (obj.Sender.GetType() != typeof(IdCardViewModel))
                return;

            // Recreating the activity rebuilds its views so the card reloads for the new member;
            // nothing happens while the fragment is not attached.
            Activity?.Recreate();
        }

        private void HandleIdCardsReloadActiveContract(MemberSummaryUpdatedMessage obj)
        {
            // Applies the same sender filter as the member handler, here for member summary
            // updates.
            if (obj.Sender.GetType() != typeof(IdCardViewModel))
                return;

            Activity?.Recreate();
        }
    }
}

/*
 * Shows one claim's details in portrait and lets the user save or unsave it. OnCreate wires the
 * save button and a weak subscription to the view model, and OnResume awaits the view model's
 * Update before requesting saved claims. Property changes drive the screen: a pharmacy claim hides
 * the estimate fields, and changes to Claim or IsSaved relabel the save button. The save button
 * follows the same confirm, prompt or direct save logic as the claim list, acting on
 * ViewModel.Claim.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross.WeakSubscription;
using Dradanor.Mobile.App.Core.Models.Claims;


namespace Dradanor.Mobile.App.Droid.Views.Claims
{
    [Activity(
        Label = "Details",
        Icon = "@drawable/icon",
        ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dradanor.mobile.app.droid.views.claims.ClaimsDetailView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]

    public class ClaimsDetailView : ProtectedView
    {
        /// <summary>
        /// These three are looked up only when a pharmacy claim arrives, so they stay null
        /// otherwise.
        /// </summary>
        TextView _memberResponsibilityText;
        TextView _claimAmountText;
        RelativeLayout _estimatedLayout;
        /// <summary>
        /// Keeps the weak subscription alive; without a reference the subscription could be
        /// collected.
        /// </summary>
        private IDisposable _propertyChangedToken;

        private ClaimsDetailViewModel _viewModel;       //  Private member data for the ViewModel and public getter

        /// <summary>
        /// Cached after the first successful cast; a failed cast leaves null and is tried again on
        /// later access.
        /// </summary>
        public ClaimsDetailViewModel ViewModel => _viewModel ??= base.ViewModel as ClaimsDetailViewModel;

        public ClaimsDetailView()
        {
            ScreenName = "Claims Detail View";
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(Resource.Style.Base_Theme_DRADANOR);
            SetContentView(Resource.Layout.view_claimsdetail);
            // The handler is attached once in OnCreate, so it fires once per tap.
            FindViewById<Button>(Resource.Id.claimdetail_save_button).Click += SaveClaimButtonOnClick;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Subscribe to any changes in Claim Details
            _propertyChangedToken = this.ViewModel.WeakSubscribe(PropertyChanged);
        }

        /// <summary>
        /// Update is awaited before GetSavedClaims, so saved claims are requested only after the
        /// claim data has been refreshed.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();

            //  Get claims if they have not been pulled.
            await ViewModel.Update();

            // Get the bookmarked Claims
            ViewModel.GetSavedClaims();
        }

        private void PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.ClaimDetails))
            {
              // Compares the service type through ToLower, so "Pharmacy" also matches; a null
              // ClaimDetails gives null and skips the block.
              if (ViewModel.ClaimDetails?.TypeOfService.ToLower()=="pharmacy")
                {
                    _memberResponsibilityText = (TextView)this.FindViewById(Resource.Id.txtmemeberresponsibilityest);
                    _claimAmountText = (TextView)this.FindViewById(Resource.Id.claim_amount);
                    _estimatedLayout = (RelativeLayout)this.FindViewById(Resource.Id.estimated_layout_id);
                    // For pharmacy claims the member responsibility estimate, the claim amount and
                    // the estimate layout are hidden.
                    _memberResponsibilityText.Visibility = ViewStates.Gone;
                    _claimAmountText.Visibility = ViewStates.Gone;
                    _estimatedLayout.Visibility = ViewStates.Gone;
                }
            }

            //  Refresh the save button when the claim or its saved state changes
            if ( (e.PropertyName == nameof(ViewModel.Claim)) || (e.PropertyName == nameof(ViewModel.IsSaved)) )
            {
                // Relabels the button from the claim's own text so it follows the saved state.
                UpdateClaimButton();
            }
        }

        private void SaveClaimButtonOnClick(object s, EventArgs eventArgs)
        {
            // Removal needs confirmation; the unsaved path prompts only when
            // ShouldPromptUserForSavedClaims returns false, and otherwise saves at once.
            if (ViewModel.Claim.SavedClaim)
            {
                var builder = new AlertDialog.Builder(this).Create();
                builder.SetTitle(ViewModel.GeneralPresenter.RemoveClaimAlertTitle);
                builder.SetMessage(ViewModel.GeneralPresenter.RemoveClaimAlertBody);
                builder.SetCancelable(false);
                builder.SetButton((ViewModel.GeneralPresenter.Ok), (sender, args) =>
                {
                    builder.Hide();
                    builder = null;
                    // Toggled before SaveClaim so the view model persists the new state; removal
                    // logs no analytics.
                    ViewModel.Claim.SavedClaim = !ViewModel.Claim.SavedClaim;
                    ViewModel.SaveClaim();
                });
                builder.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) =>
                {
                    builder.Hide();
                    builder = null;
                });

                builder.Show();
            }
            else if (!ViewModel.ShouldPromptUserForSavedClaims())
            {
                View addSavedClaimView = View.Inflate(this, Resource.Layout.dialog_addsavedclaim, null);

                //  Don't prompt for save again
                var checkBox = addSavedClaimView.FindViewById<CheckBox>(Resource.Id.chkBoxSaveClaim);
                checkBox.SetText(Resource.String.saved_claims_do_not_prompt_check);

                Button buttonLaunchTermsAndConditions = addSavedClaimView.FindViewById<Button>(Resource.Id.buttonLaunchTermsAndconditions);
                buttonLaunchTermsAndConditions.Text = Core.ApplicationObjects.GeneralPresenter.TermsButtonShow;

                var builder = new AlertDialog.Builder(this).Create();
                builder.SetTitle(ViewModel.GeneralPresenter.SavedClaimsAlertTitle);
                builder.SetMessage(ViewModel.GeneralPresenter.SavedClaimsAlertBody);
                builder.SetView(addSavedClaimView);
                builder.SetCancelable(false);

                buttonLaunchTermsAndConditions.Click += delegate
                {
                    // Dismissed rather than hidden; ShowTerms does not reopen this dialog, so the
                    // user taps save again after reading.
                    builder.Dismiss();
                    builder = null;
                    ShowTerms();
                };

                builder.SetButton((ViewModel.GeneralPresenter.Ok), (sender, args) =>
                {
                    builder.Hide();
                    builder = null;

                    // The opt-out is stored only on OK, before the claim is saved.
                    if (checkBox.Checked)
                    {
                        //  Don't prompt for save again
                        ViewModel.SetSavedClaimPromptPreference(true);
                    }
                    ViewModel.Claim.SavedClaim = !ViewModel.Claim.SavedClaim;
                    ViewModel.SaveClaim();
                    SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claim Detail");
                });
                builder.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) =>
                {
                    builder.Hide();
                    builder = null;
                });

                builder.Show();
            }
            else
            {
                ViewModel.Claim.SavedClaim = !ViewModel.Claim.SavedClaim;
                ViewModel.SaveClaim();
                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claim Detail");
            }
        }

        /// <summary>
        /// Only displays the terms; OK closes the dialog without changing the claim.
        /// </summary>
        public void ShowTerms()
        {
            var builder = new AlertDialog.Builder(this).Create();
            builder.SetTitle(Core.ApplicationObjects.GeneralPresenter.TermsTitle);
            builder.SetMessage(Core.ApplicationObjects.GeneralPresenter.TermsBody);
            builder.SetCancelable(false);
            builder.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) =>
            {
                builder.Hide();
                builder = null;
            });

            builder.Show();
        }

        public void UpdateClaimButton()
        {
            var claim = ViewModel.Claim;
            // Requires ViewModel.Claim to be non-null; the label comes from the claim's
            // SavedClaimText.
            FindViewById<Button>(Resource.Id.claimdetail_save_button).Text = claim.SavedClaimText;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Goes up to the main view named in the parent-activity metadata; the base call
                // still runs afterwards.
                NavUtils.NavigateUpFromSameTask(this);
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}

/*
 * Shows one provider's details, with buttons to call, save and remove, and to open about and tier
 * popups anchored on the main layout. The view model is updated synchronously before the provider
 * is read, and the handlers keep that provider instance. When ShouldPromptUserForSavedDoctors
 * returns true, saving happens at once. Otherwise an alert is shown, and OK stores true as the
 * prompt preference before saving. Removing always shows an alert first.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Enums;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    [Activity(Label = "Details", Name = "dradanor.mobile.app.droid.views.providers.ProviderDetailView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class ProviderDetailView : BaseView<ProviderDetailViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_providerdetail);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Update runs before Provider is read, and every handler below uses the provider read
            // here.
            ViewModel.Update();

            var layout = FindViewById<LinearLayout>(Resource.Id.providerdetail_layout);
            var provider = ViewModel.Provider;

            FindViewById<Button>(Resource.Id.providerdetail_phone).Click += (sender, args) =>
                ViewModel.CallPhoneNumber(provider.FullName, provider.PrimaryLocation.Phone);
            FindViewById<Button>(Resource.Id.providerdetail_save).Click += (sender, args) => SaveDoctor();
            FindViewById<Button>(Resource.Id.providerdetail_remove).Click += (sender, args) => RemoveDoctor();

            var about = FindViewById<Button>(Resource.Id.providerdetail_about);
            // Facilities get no about button.
            about.Visibility = provider.ProviderType == ProviderType.Facility ? ViewStates.Gone : ViewStates.Visible;
            about.Click += (sender, args) => new ProviderAboutPopupWindow(this).Show(layout, provider);

            FindViewById<Button>(Resource.Id.providerdetail_tiers).Click += (sender, args) => new TierInfoPopupWindow(this).Show(layout);
        }

        private void SaveDoctor()
        {
            // The save goes by this return value as written: true saves without any dialog.
            if (ViewModel.SavedProviderViewModel.ShouldPromptUserForSavedDoctors())
            {
                ViewModel.SaveDoctor();
                return;
            }

            var alert = new AlertDialog.Builder(this).Create();
            alert.SetTitle(ViewModel.GeneralPresenter.SavedDoctorsAlertTitle);
            alert.SetMessage(ViewModel.GeneralPresenter.SavedDoctorsAlertBody);
            alert.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) =>
            {
                ViewModel.SavedProviderViewModel.SetSavedDoctorPromptPreference(true);
                ViewModel.SaveDoctor();
            });
            // Cancel only hides the alert, and nothing is saved.
            alert.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) => alert.Hide());
            alert.Show();
        }

        private void RemoveDoctor()
        {
            var alert = new AlertDialog.Builder(this).Create();
            alert.SetTitle(ViewModel.GeneralPresenter.RemoveDoctorAlertTitle);
            alert.SetMessage(ViewModel.GeneralPresenter.RemoveDoctorAlertBody);
            alert.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) => ViewModel.SaveDoctor());
            alert.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) => alert.Hide());
            alert.Show();
        }
    }
}

/*
 * Shows the app settings screen: it sets the theme and layout, copies the installed package's
 * version name into the view model's AppVersion, enables up navigation and then calls Get on the
 * view model. OnCreateOptionsMenu returns true without inflating anything, so the action bar has
 * no items beyond home. Up navigates to MainView, the parent named in the metadata.
 */
using System.Globalization;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Dradanor.Mobile.App.Core.ViewModels.Settings;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Settings
{
    [Activity(Label = @"Settings", Icon = "@drawable/icon", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, Name = "dradanor.mobile.app.droid.views.settings.AppSettingsView")] 
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class AppSettingsView : BaseView<AppSettingsViewModel>
    {
        public AppSettingsView()
        {
            ScreenName = "Application Settings View";
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(Resource.Style.AppTheme);
            SetContentView(Resource.Layout.view_appsettings);

            // Flags of 0 ask for the basic package info, which already includes VersionName from
            // the manifest.
            var version = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0);

            // VersionName is already a string, so ToString with the invariant culture returns the
            // same text.
            ViewModel.AppVersion = version.VersionName.ToString(CultureInfo.InvariantCulture);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            ViewModel.Get();

        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true lets the menu show, though no items are added to it.
            return true;
        }



        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up goes to MainView; the base handler still runs afterwards.
                NavUtils.NavigateUpFromSameTask(this);
            }


            return base.OnOptionsItemSelected(item);
        }

    }
}

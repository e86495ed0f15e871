/*
 * Hosts the saved-doctors layout as a portrait-only activity. Its home button navigates up to the
 * parent activity declared in the metadata attribute.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Dradanor.Mobile.App.Droid.Views.Base;
using Android.Views;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    [Activity(Label = "Saved Doctors", Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class SavedProviderView : BaseView
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(DradanorResources.Layout.SavedProvider);

            // Shows the up arrow, whose Home id OnOptionsItemSelected handles.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Navigates to the declared parent, and the base handler still runs afterwards.
                NavUtils.NavigateUpFromSameTask(this);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}

/*
 * Hosts the saved_claims layout in a portrait activity whose action bar home button navigates up
 * to the declared parent activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Dradanor.Mobile.App.Droid.Views.Base;
using AndroidX.Core.App;

namespace Dradanor.Mobile.App.Droid.Views.Claims {
    [Activity(Label = "Saved Claims", Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait, Name = "dradanor.mobile.app.droid.views.claims.SavedClaimsView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class SavedClaimsView : BaseView {
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.saved_claims);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        /// <summary>
        /// The Home button goes up to the parent activity within the same task. Every item, Home
        /// included, is still passed on to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item) {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                NavUtils.NavigateUpFromSameTask(this);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}

/*
 * Contact screen activity whose metadata makes the main view its up target. After setting the
 * layout it awaits the view model's Update.
 */
using Android.App;
using Android.OS;
using Dradanor.Mobile.App.Core.ViewModels.ContactUs;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.ContactUs
{
    [Activity(Label = "Contact Us", Name = "dradanor.mobile.app.droid.views.contactus.ContactUsView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class ContactUsView : BaseView<ContactUsViewModel>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_contactus);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The update starts only after the layout and action bar are set up.
            await ViewModel.Update();
        }
    }
}

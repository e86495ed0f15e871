/*
 * Activity that lists offices, with up navigation to the contact screen declared in its metadata.
 * After setting the layout and up button, it awaits the view model's Update.
 */
using Android.App;
using Android.OS;
using Dradanor.Mobile.App.Core.ViewModels.ContactUs;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.ContactUs
{
    [Activity(Label = "Offices", Name = "dradanor.mobile.app.droid.views.contactus.ContactUsOfficeView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.contactus.ContactUsView")]
    public class ContactUsOfficeView : BaseView<ContactUsOfficeViewModel>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_contactus_office);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The update starts only after the layout is set.
            await ViewModel.Update();
        }
    }
}

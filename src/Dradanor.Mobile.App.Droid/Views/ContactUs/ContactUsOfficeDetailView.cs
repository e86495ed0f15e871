/*
 * Shows one office and adds a button to the phones layout for every entry in the view model's
 * phone numbers. Each button is labelled with the key's title and the number.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Dradanor.Mobile.App.Core.ViewModels.ContactUs;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.ContactUs
{
    [Activity(Label = "Office", Name = "dradanor.mobile.app.droid.views.contactus.ContactUsOfficeDetailView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.contactus.ContactUsView")]
    public class ContactUsOfficeDetailView : BaseView<ContactUsOfficeDetailViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_contactus_office_detail);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var phones = FindViewById<LinearLayout>(Resource.Id.office_phones);
            foreach (var phone in ViewModel.PhoneNumbers)
            {
                var title = ViewModel.PhoneTitleForKey(phone.Key);
                var button = new Button(this) { Id = Resource.Id.office_phone, Text = $"{title}: {phone.Value}" };
                // The handler captures this entry's title and number, so each button calls its own
                // number through the view model.
                button.Click += (sender, args) => ViewModel.CallPhoneNumber(title, phone.Value);
                phones.AddView(button);
            }
        }
    }
}

/*
 * Lists FAQ sections and, when one is tapped, asks the view model to show that section's heading
 * and text. The click handler is attached before the sections are loaded.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Dradanor.Mobile.App.Core.ViewModels.Help;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Help
{
    [Activity(Label = "FAQ", Name = "dradanor.mobile.app.droid.views.help.FaqView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class FaqView : BaseView<FaqViewModel>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_faq);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<ListView>(Resource.Id.faq_sections).ItemClick += (sender, args) =>
            {
                // The tapped position indexes HelpSections directly, so the list rows must be in
                // the same order as that collection.
                var section = ViewModel.HelpSections[args.Position];
                ViewModel.ShowFaqText(section.Heading, section.Text);
            };

            await ViewModel.Update();
        }
    }
}

/*
 * Shows one FAQ answer and adds a button to the links layout for every web link found in its text.
 * Each button opens its link through the view model.
 */
using System.Text.RegularExpressions;
using Android.App;
using Android.OS;
using Android.Widget;
using Dradanor.Mobile.App.Core.ViewModels.Help;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Help
{
    [Activity(Label = "FAQ", Name = "dradanor.mobile.app.droid.views.help.FaqTextView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.help.FaqView")]
    public class FaqTextView : BaseView<FaqTextViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_faqtext);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var links = FindViewById<LinearLayout>(Resource.Id.faq_links);
            foreach (Match link in Regex.Matches(ViewModel.Text ?? string.Empty, @"https?://\S*[^\s.,;:)]"))
            {
                var button = new Button(this) { Id = Resource.Id.faq_link, Text = link.Value };
                button.Click += (sender, args) => ViewModel.LoadWebView(link.Value);
                links.AddView(button);
            }
        }
    }
}

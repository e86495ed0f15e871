/*
 * Plain MvvmCross activity that shows a page in a web view. It takes its title from the view
 * model, loads the model's URL, and closes through the model when the close button is tapped.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Dradanor.Mobile.App.Core.ViewModels.Helpers;
using MvvmCross.Platforms.Android.Views;

namespace Dradanor.Mobile.App.Droid.Views.Helpers
{
    [Activity(Label = "DRADANOR", Name = "dradanor.mobile.app.droid.views.helpers.SimpleWebView")]
    public class SimpleWebView : MvxActivity
    {
        /// <summary>
        /// Casts the untyped view model, so this activity works only when shown for a
        /// SimpleWebViewModel.
        /// </summary>
        private SimpleWebViewModel SimpleWebViewModel => (SimpleWebViewModel)ViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_simpleweb);
            Title = SimpleWebViewModel.Title;

            FindViewById<WebView>(Resource.Id.simpleweb_page).LoadUrl(SimpleWebViewModel.Url);
            FindViewById<Button>(Resource.Id.simpleweb_close).Click += (sender, args) => SimpleWebViewModel.DoClose();
        }
    }
}

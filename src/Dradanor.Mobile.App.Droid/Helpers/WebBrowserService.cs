/*
 * Opens a URI by starting an ACTION_VIEW intent, so the system picks the app that handles it.
 */
using Android.Content;
using Android.Net;
using Uri = Android.Net.Uri;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;


namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class WebBrowserService : IWebBrowserService
    {
        private readonly Context _context;

        public WebBrowserService(Context context)
        {
            _context = context;
        }

        public void OpenWebPage(string uri)
        {
            var intent = new Intent(Intent.ActionView, Uri.Parse(uri));
            // NewTask is needed to start an activity from a context that may not be an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }
    }
}

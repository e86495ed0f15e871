/*
 * Manages cookies in Android's shared WebView CookieManager. One method removes session cookies,
 * and the other copies an HTTP CookieCollection into the WebView store, so that pages it loads
 * carry the same authentication cookies. Both methods flush at the end so the changes are
 * persisted.
 */
using Android.Webkit;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using System;
using System.Net;
using Dradanor.Mobile.App.Core.Interfaces.Services;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidCookieService : ICookieService
    {
        public void ClearCookies()
        {
            var cookieManager = CookieManager.Instance;
            // Only session cookies are removed; persistent cookies that have an expiry remain.
            cookieManager.RemoveSessionCookie();
            cookieManager.Flush();
        }

        public void SetAuthCookiesInWebView(Uri uri, CookieCollection cookies)
        {
            var cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie(true);

            foreach (Cookie cookie in cookies)
            {
                var stringUrl = string.Format("{0}://{1}{2}", (cookie.Secure ? "https" : "http"), cookie.Domain, cookie.Path);

                // The string holds only the name, the value and the domain attribute; the path,
                // expiry and secure flag are not passed to the WebView.
                var cookieString = cookie.Name + "=" + cookie.Value + "; domain=" + cookie.Domain;

                ($"Cookie Url: {stringUrl}").LogInfo();
                $"CookieString: {cookie.Name}=***; domain={cookie.Domain}".LogInfo();
                $"Cookie Expires {cookie.Expires}".LogInfo();

                // Each cookie is stored against the uri argument, and the log line above masks its
                // value.
                cookieManager.SetCookie(uri.AbsoluteUri, cookieString);
            }
            // Writes the accumulated cookies to persistent storage in one step after the loop.
            cookieManager.Flush();
        }
    }
}

/*
 * Clears cookies and places authentication cookies for a URI into a web view. The Uri alias pins
 * the name to System.Uri.
 */
using Uri = System.Uri;
using System.Net;

namespace Dradanor.Mobile.App.Core.Interfaces.Services
{
    public interface ICookieService
    {
        void ClearCookies();
        void SetAuthCookiesInWebView(Uri uri, CookieCollection cookies);
    }
}

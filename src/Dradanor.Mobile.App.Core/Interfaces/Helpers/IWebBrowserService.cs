/*
 * Opens the web page at the given URI string and returns nothing.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Helpers
{
    public interface IWebBrowserService
    {
        void OpenWebPage(string uri);
    }
}

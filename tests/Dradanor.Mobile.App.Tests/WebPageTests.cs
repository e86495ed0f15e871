/*
 * Checks that the full-site button opens an in-app web view pointing at the configured server and
 * that closing it returns to MainView.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class WebPageTests
    {
        [Fact]
        public void FullSiteOpensInTheAppAndCloses()
        {
            AppHost.Launch();

            Device.Tap("home_full_site");
            var page = Device.Screen();
            Assert.StartsWith("activity: SimpleWebView \"DRADANOR\"", page);
            // The expected page is the DRADANOR_SERVER value with "site/" appended.
            Assert.Contains("WebView #simpleweb_page \"" + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "site/\"", page);

            Device.Tap("simpleweb_close");
            Assert.StartsWith("activity: MainView", Device.Screen());
        }
    }
}

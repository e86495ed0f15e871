/*
 * Checks the FAQ screen: its section list, a section's text and its link opening inside the app,
 * and that the list still shows after the server's help data is removed.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class FaqTests
    {
        [Fact]
        public void SectionOpensItsTextWhoseLinkOpensInTheApp()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("FAQ");
            Assert.Contains("TextView \"Id Cards\"", Device.Screen());

            Device.Pick("faq_sections", 0);
            var text = Device.Screen();
            Assert.Contains("TextView #faq_heading \"Account\"", text);
            Assert.Contains("\"Sign In\\nSign in with", text);

            Device.Tap("faq_link");
            // The expected address is built from DRADANOR_SERVER, so the check follows whichever
            // server the run uses.
            Assert.Contains("WebView #simpleweb_page \"" + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "site/registration\"", Device.Screen());
        }

        [Fact]
        public async Task FaqShowsItsStoredCopyWhenTheServerFails()
        {
            await AppHost.OnOwnServer(data =>
            {
                AppHost.Launch();
                Device.ChooseMenuItem("FAQ");
                // Clearing the server's help data after the first visit means the second visit can
                // only show what the app kept from the first.
                data.Help = null;
                Device.Back();
                Device.ChooseMenuItem("FAQ");
                Assert.Contains("TextView \"Id Cards\"", Device.Screen());
            });
        }
    }
}

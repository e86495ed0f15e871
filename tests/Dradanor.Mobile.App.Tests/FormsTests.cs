/*
 * Opens drawer item 8 without signing in and checks that the injury or illness link opens its page
 * on the configured server in the browser.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class FormsTests
    {
        [Fact]
        public void InjuryOrIllnessLinkOpensItsPage()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 8);

            Device.Tap("forms_injury_or_illness");

            Assert.Contains("browser: " + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "site/injury-or-illness", Device.Screen());
        }
    }
}

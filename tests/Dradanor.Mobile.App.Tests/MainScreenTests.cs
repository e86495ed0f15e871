/*
 * Launches the app and checks that the HTTP client service resolves to one shared instance, that
 * MainView shows the home content, and that opening the drawer lists the expected menu entries.
 */
using AndroidHost;
using Dradanor.Mobile.App.Core.Interfaces;
using MvvmCross;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class MainScreenTests
    {
        [Fact]
        public void LaunchShowsHomeInMainViewAndMenuInDrawer()
        {
            AppHost.Launch();
            Assert.Same(Mvx.IoCProvider.Resolve<IHttpClientService>(), Mvx.IoCProvider.Resolve<IHttpClientService>());

            var home = Device.Screen();
            Assert.StartsWith("activity: MainView", home);
            Assert.Contains("#home_title", home);
            Assert.Contains("Button #home_find_doctor \"Find a Doctor\"", home);

            Device.Up();

            var drawer = Device.Screen();
            // Each label is matched inside quotes, so it must appear as a whole label and not
            // merely as part of a longer one.
            foreach (var item in new[] { "Log in for a better app experience »", "Home", "Find a Doctor", "My ID Card", "My Claims", "My Benefits", "My Costs & Balances" })
            {
                Assert.Contains($"\"{item}\"", drawer);
            }
        }
    }
}

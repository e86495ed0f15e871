/*
 * Checks which version warning the home screen shows. Each case replaces the view model's version
 * data, calls ShowVersionCheck through Device.Run and compares its result and the on-screen text
 * with the expected alert.
 */
using AndroidHost;
using Dradanor.Mobile.App.Core.Models.VersionCheck;
using Dradanor.Mobile.App.Droid.Views.Home;
using Dradanor.Mobile.App.Droid.Views.Main;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class VersionCheckTests
    {
        /// <summary>
        /// Columns are the current version, minimum version, OS support flag and expected alert
        /// title, where null means no alert.
        /// </summary>
        [Theory]
        [InlineData("2.0", "2.0", true, "Update Required")]
        [InlineData("1.5", "1.0", true, "Update Available")]
        [InlineData("1.0", "1.0", false, "Operating System Not Supported")]
        [InlineData("1.0", "1.0", true, null)]
        public void HomeWarnsWhenTheAppOrItsSystemIsOutOfDate(string current, string minimum, bool osSupported, string alert)
        {
            AppHost.Launch();
            var mainView = (MainView)Device.CurrentActivity;
            var home = (HomeView)mainView.SupportFragmentManager.FindFragmentById(Droid.Resource.Id.content_frame);
            // Replaced after launch so ShowVersionCheck reads these values, not whatever the app
            // loaded.
            home.ViewModel.VersionCheck = new VersionModel { VersionNumber = current, MinimumVersionNumber = minimum, IsOsSupported = osSupported };

            var shown = false;
            Device.Run(() => shown = home.ViewModel.ShowVersionCheck(mainView, "1.0", false));

            // For example, "1.5"/"1.0" with OS support expects true and "Update Available" on
            // screen.
            Assert.Equal(alert != null, shown);
            if (alert != null)
            {
                Assert.Contains(alert, Device.Screen());
            }
        }
    }
}

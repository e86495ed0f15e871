/*
 * Checks the settings screen. A chosen idle timeout must survive a restart on the same data
 * directory and sign the member out on leaving. Each maintenance or information button must show
 * its alert or page.
 */
using AndroidHost;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class SettingsTests
    {
        [Fact]
        public void ChosenIdleTimeoutIsKeptAcrossRestartAndSignsOutOnLeaving()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("Settings");
            Device.Tap("settings_timeout_instant");

            // Relaunching on the previous run's Device.DataDirectory is what lets the stored
            // timeout choice carry into this run.
            AppHost.Launch(dataDirectory: Device.DataDirectory);
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.ChooseMenuItem("Settings");
            var settings = Device.Screen();
            Assert.Contains("RadioButton #settings_timeout_instant [x]", settings);
            Assert.Contains("RadioButton #settings_timeout_ten [ ]", settings);

            Device.Back();
            // With the instant timeout chosen, the session must no longer be logged in after these
            // two Back presses.
            Device.Back();
            Assert.False(Mvx.IoCProvider.Resolve<AppSession>().LoggedIn);
        }

        [Fact]
        public void EachButtonShowsItsAlertOrPage()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("Settings");
            // Twenty is chosen first so the reset-all check can show the timeout going back to
            // ten.
            Device.Tap("settings_timeout_twenty");

            Device.Tap("settings_clear_doctors");
            Assert.Contains("\"Your saved doctors have been removed.\"", Device.Screen());
            Device.Tap("OK");
            Device.Tap("settings_reset");
            Assert.Contains("\"The app settings have been refreshed\"", Device.Screen());
            Device.Tap("OK");
            Device.Tap("settings_reset_all");
            var reset = Device.Screen();
            Assert.Contains("\"All Data has been reset.\"", reset);
            // Reset all brings the timeout selection back to settings_timeout_ten.
            Assert.Contains("RadioButton #settings_timeout_ten [x]", reset);
            Assert.Contains("RadioButton #settings_timeout_twenty [ ]", reset);
            Device.Tap("OK");
            Device.Tap("settings_terms");
            Assert.Contains("dialog: \"Terms and Conditions DRADANOR Mobile App\"", Device.Screen());
            Device.Tap("OK");
            Device.Tap("settings_privacy");
            // The privacy page opens in the browser on the configured server.
            Assert.Contains("browser: " + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "site/privacy-policy", Device.Screen());
        }
    }
}

/*
 * Covers two start-up conditions: the test server reporting the provider service down, and the
 * device being offline. The first edits the server's availability data before launch, then checks
 * the notice, the greyed drawer entry and the alert. The second sets DRADANOR_OFFLINE around
 * launch and checks the wireless dialog and its buttons.
 */
using AndroidHost;
using Dradanor.Server;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class OutageAndConnectivityTests
    {
        [Fact]
        public async Task ServiceMarkedDownShowsTheNoticeGreysItsItemAndAlertsOnTap()
        {
            await AppHost.OnOwnServer(data =>
            {
                var availability = data.ServiceAvailability;
                availability.Message = "Find a Doctor is down for maintenance.";
                // Single needs exactly one Provider entry, so a missing or duplicated one fails
                // the test here.
                availability.Services.Single(s => s.ServiceType == ServiceType.Provider).Available = false;
                AppHost.Launch();
                Assert.Contains("\"Find a Doctor is down for maintenance.\"", Device.Screen());

                Device.Up();
                var drawer = Device.Screen();
                Assert.Contains("#menu_text \"Find a Doctor\" (greyed)", drawer);
                // The newline straight after My Claims shows that entry carries no greyed marker.
                Assert.Contains("#menu_text \"My Claims\"\n", drawer);

                Device.Pick("left_drawer", 2);
                Assert.Contains("dialog: \"Find a Doctor\"\n  \"Find a Doctor is not available right now.\"", Device.Screen());
            });
        }

        [Fact]
        public void OfflineDeviceOffersItsNetworkSettings()
        {
            Environment.SetEnvironmentVariable("DRADANOR_OFFLINE", "1");
            try
            {
                AppHost.Launch();
                Assert.Contains("dialog: \"Wireless Connection\"", Device.Screen());

                Device.Tap("Wi-Fi");
                Assert.Contains("intent: android.settings.WIFI_SETTINGS", Device.Screen());

                Device.Tap("Do Not Connect");
                Assert.DoesNotContain("Wireless Connection", Device.Screen());
            }
            finally
            {
                // Cleared in finally so the offline flag never reaches another test, even after a
                // failed assertion.
                Environment.SetEnvironmentVariable("DRADANOR_OFFLINE", null);
            }
        }
    }
}

/*
 * Drives the Find a Doctor form through sign-in state, device location, plan prefix lookup,
 * network choice and validation. OpenFindADoctor sets DRADANOR_LOCATION before launching, signs in
 * through drawer item 0 when asked, picks drawer item 2 and returns the screen dump.
 * ProviderResultsTests reuses it. The shared collection keeps these tests from running in
 * parallel, which matters because environment variables are process-wide.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class FindDoctorTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after every test in the class, so the location never carries over,
        /// even after a failed assertion.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("DRADANOR_LOCATION", null);

        internal static string OpenFindADoctor(bool signedIn, string location)
        {
            // Set before Launch so the app starts with this location. Tests pass a
            // latitude,longitude pair, "off" or null.
            Environment.SetEnvironmentVariable("DRADANOR_LOCATION", location);
            AppHost.Launch();
            if (signedIn)
            {
                Device.Up();
                Device.Pick("left_drawer", 0);
            }

            Device.Up();
            Device.Pick("left_drawer", 2);
            return Device.Screen();
        }

        [Fact]
        public void FormChoosesMemberPlanSuggestsAndSearchesFromCurrentLocation()
        {
            var screen = OpenFindADoctor(true, "30.45,-91.15");
            Assert.Contains("MvxSpinner #ProviderSearch_Network \"Blue Choice PPO\" (2/3)", screen);
            // Searching with no query first raises a prompt, dismissed with OK.
            Device.Tap("ProviderSearch_Button");
            Device.Tap("OK");

            // Two letters are enough to suggest Pediatrics, and picking suggestion 0 fills the
            // query.
            Device.Type("ProviderSearch_SearchInput", "Pe");
            Assert.Contains("TextView #textViewName \"Pediatrics\"", Device.Screen());
            Device.Pick("ProviderSearch_SearchInput", 0);
            Device.Tap("ProviderSearch_Button");

            screen = Device.Screen();
            Assert.StartsWith("activity: ProviderSearchResultsView", screen);
            Assert.Contains("TextView \"Marcus Thibodeaux, MD\"\n    TextView \"Pediatrics\"\n    TextView \"5.1 miles\"", screen);
            Device.Back();
            // The empty-query error from the first tap must not survive a successful search and
            // the return from results.
            Assert.DoesNotContain("Please enter a valid search query.", Device.Screen());
        }

        [Fact]
        public void LocationServicesOffAskToBeEnabledAndEnableOpensTheLocationSettings()
        {
            // With location "off" the form asks for location services at once. Enable hands off to
            // the system location settings intent.
            Assert.Contains("dialog: \"Location Services\"", OpenFindADoctor(false, "off"));
            Device.Tap("Enable");
            Assert.Contains("intent: android.settings.LOCATION_SOURCE_SETTINGS", Device.Screen());
        }

        /// <summary>
        /// Each row leaves one input bad: no location at all, an unknown typed place, or no query.
        /// Each must keep the user on MainView with the field's own message and the summary
        /// message.
        /// </summary>
        [Theory]
        [InlineData(null, null, "Family Medicine", "#ProviderSearch_LocationError \"Current Location is not available. Please enter a valid location.\"")]
        [InlineData(null, "Nowhere", "Family Medicine", "#ProviderSearch_LocationError \"Please enter a valid location.\"")]
        [InlineData("30.45,-91.15", null, null, "#ProviderSearch_SearchQueryError \"Please enter a valid search query.\"")]
        public void SearchIsRefusedWithItsMessage(string location, string place, string query, string message)
        {
            // None of these locations is "off", so no Location Services dialog may cover the form.
            Assert.DoesNotContain("dialog: \"Location Services\"", OpenFindADoctor(false, location));
            // A null place or query leaves that field untouched instead of typing an empty string.
            if (place != null)
            {
                Device.Type("ProviderSearch_Location", place);
            }

            if (query != null)
            {
                Device.Type("ProviderSearch_SearchInput", query);
            }

            Device.Tap("ProviderSearch_Button");

            var screen = Device.Screen();
            Assert.StartsWith("activity: MainView", screen);
            Assert.Contains(message, screen);
            Assert.Contains("\"Please fix highlighted fields to continue search.\"", screen);
        }

        [Fact]
        public void PlanPrefixSwitchesNetworkAndOtherPlanAsksUntilAnsweredAndAgainAfterSignOut()
        {
            OpenFindADoctor(true, "30.45,-91.15");
            Device.Tap("ProviderInfo_HelpButtonImageView");
            // An unknown prefix gives No Plan Found, while XUC switches the network spinner to
            // Community Blue.
            Device.Type("findplan_prefix", "ZZZ");
            Device.Tap("findplan_donebutton");
            Assert.Contains("dialog: \"No Plan Found\"", Device.Screen());
            Device.Tap("Ok");
            Device.Type("findplan_prefix", "XUC");
            Device.Tap("findplan_donebutton");
            Assert.Contains("#ProviderSearch_Network \"Community Blue\" (3/3)", Device.Screen());

            Device.Type("ProviderSearch_SearchInput", "Family Medicine");
            // Searching in a network other than the member's asks Use this plan? once. After Use
            // Selected Plan, the next search goes straight to results.
            Device.Tap("ProviderSearch_Button");
            Assert.Contains("dialog: \"Use this plan?\"", Device.Screen());
            Device.Tap("Use Selected Plan");
            Assert.StartsWith("activity: ProviderSearchResultsView", Device.Screen());
            Device.Back();
            Device.Tap("ProviderSearch_Button");
            Assert.StartsWith("activity: ProviderSearchResultsView", Device.Screen());

            Device.Back();
            // Logging out and signing back in must forget that answer, so choosing another network
            // asks again. Use My Plan still reaches results.
            Device.ChooseMenuItem("Log Out");
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", 2);
            Device.Pick("ProviderSearch_Network", 2);
            Device.Type("ProviderSearch_SearchInput", "Family Medicine");
            Device.Tap("ProviderSearch_Button");
            Assert.Contains("dialog: \"Use this plan?\"", Device.Screen());
            Device.Tap("Use My Plan");
            Assert.StartsWith("activity: ProviderSearchResultsView", Device.Screen());
        }

        [Fact]
        public async Task FindADoctorOpensWithoutItsSearchFlagAndUseMyPlanWithoutAMatchingNetworkKeepsTheSelectedOne()
        {
            await AppHost.OnOwnServer(data =>
            {
                // The test server loses the search feature flag and every network prefix before
                // launch, so the form starts on All Networks.
                data.FeatureFlags.Remove("UseSapphireProviderSearch");
                data.Networks.ForEach(n => n.Prefix.Clear());
                Assert.Contains("#ProviderSearch_Network \"All Networks\"", OpenFindADoctor(true, "30.45,-91.15"));

                Device.Type("ProviderSearch_SearchInput", "Family Medicine");
                Device.Tap("ProviderSearch_Button");
                // With no network matching the member's plan, Use My Plan keeps All Networks and
                // the dialog stays on screen.
                Device.Tap("Use My Plan");
                var screen = Device.Screen();
                Assert.Contains("#ProviderSearch_Network \"All Networks\"", screen);
                Assert.Contains("dialog: \"Use this plan?\"", screen);
            });
        }
    }
}

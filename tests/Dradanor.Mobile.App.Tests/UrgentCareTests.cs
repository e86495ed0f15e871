/*
 * Drives the launched Android app through Device to check the Urgent Care list. One test reaches
 * the screen from a drawer row found by its label, checks the single result, narrows the plan
 * filter to an empty list, then restores it and opens the detail view. The other picks a fixed
 * drawer row and must choose a network before the list appears. Both set a location variable
 * before launch.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class UrgentCareTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test, so clearing the variable here keeps the location
        /// from leaking into later tests in the collection.
        /// </summary>
        public void Dispose() => Environment.SetEnvironmentVariable("DRADANOR_LOCATION", null);

        [Fact]
        public void UrgentCareListsNearbyCentresNetworkNarrowsAndRowOpensDetail()
        {
            // Set before AppHost.Launch so it is already in place when the app starts.
            Environment.SetEnvironmentVariable("DRADANOR_LOCATION", "30.2241,-92.0198");
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            var drawer = Device.Screen();
            // Counts "- [" markers in the dump before the label: with three markers, Split gives
            // four pieces and the row picked is index 2, the third row.
            Device.Pick("left_drawer", drawer[..drawer.IndexOf("\"Urgent Care\"")].Split("- [").Length - 2);

            var screen = Device.Screen();
            Assert.Contains("MvxListView #PropersearchTabList (1 rows)", screen);
            Assert.Contains("TextView \"Acadiana Urgent Care\"\n          TextView \"Urgent Care\"\n          TextView \"3.5 miles\"", screen);

            Device.ChooseMenuItem("Filter");
            // Spinner entry 2 leaves no rows, which the empty-list message confirms.
            Device.Pick("AlertDialogSpinner", 2);
            Device.Tap("AlertDialogButton");
            screen = Device.Screen();
            Assert.Contains("MvxListView #PropersearchTabList (0 rows)", screen);
            Assert.Contains("\"There are no results. Please use the filter to select a different plan and try again.\"", screen);

            Device.ChooseMenuItem("Filter");
            // Entry 1 brings the centre back so row 0 exists to open.
            Device.Pick("AlertDialogSpinner", 1);
            Device.Tap("AlertDialogButton");
            Device.Pick("PropersearchTabList", 0);
            Assert.Contains("#providerdetail_name \"Acadiana Urgent Care\"", Device.Screen());
        }

        [Fact]
        public void UrgentCareSignedOutAsksTheNetworkThenListsNearbyCentres()
        {
            Environment.SetEnvironmentVariable("DRADANOR_LOCATION", "30.2241,-92.0198");
            AppHost.Launch();
            Device.Up();
            // Row 7 is a fixed position here, unlike the label lookup in the first test.
            Device.Pick("left_drawer", 7);
            Assert.Contains("Spinner #AlertDialogSpinner \"Select a Network\"", Device.Screen());

            Device.Pick("AlertDialogSpinner", 1);
            Device.Tap("AlertDialogButton");
            Assert.Contains("TextView \"Acadiana Urgent Care\"", Device.Screen());
        }
    }
}

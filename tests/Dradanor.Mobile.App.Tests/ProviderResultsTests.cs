/*
 * Exercises provider search results: paging, sort, refine filters and their removal, opening a
 * detail, the reset on a new search, and the about page after the server stops.
 * SearchFamilyMedicineInBatonRouge signs in with no device location, types a place and a
 * specialty, searches, and returns the results screen. SavedDoctorsTests reuses it. Refine opens
 * the filter menu and picks a facet index and then a value index.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class ProviderResultsTests
    {
        internal static string SearchFamilyMedicineInBatonRouge()
        {
            // With a null location, the typed place is the only location the search can use.
            FindDoctorTests.OpenFindADoctor(true, null);
            Device.Type("ProviderSearch_Location", "Baton Rouge");
            Device.Type("ProviderSearch_SearchInput", "Family Medicine");
            Device.Tap("ProviderSearch_Button");
            return Device.Screen();
        }

        [Fact]
        public void PagingSortAndRefineChangeTheListAndRowOpensDetail()
        {
            // 53 results at 50 per page make two pages, so the second page shows 51 to 53.
            Assert.Contains("#providerresults_count \"Showing 1 to 50 of 53\"", SearchFamilyMedicineInBatonRouge());
            Device.Tap("providerresults_next");
            Assert.Contains("#providerresults_count \"Showing 51 to 53 of 53\"", Device.Screen());
            Device.Tap("providerresults_previous");
            Assert.Contains("#providerresults_page \"Page 1\"", Device.Screen());

            // Sort item 3 puts Yvette Falgout first. The detail check at the end relies on this
            // order lasting after the filters are cleared.
            Device.Pick("providerresults_sort", 3);
            Assert.Contains("- [0]\n    TextView \"Yvette Falgout, MD\"", Device.Screen());

            Device.ChooseMenuItem("Refine");
            Device.ChooseMenuItem("Filter");
            // Facet 3 is the radius facet, as the dialog confirms, and its value 0 narrows the
            // list to 16.
            Device.Pick("refine_facets", 3);
            Assert.Contains("dialog: \"Radius\"", Device.Screen());
            Device.Pick("refine_values", 0);
            Assert.Contains("\"Showing 1 to 16 of 16\"", Device.Screen());

            // Facet 4, value 2 adds a Tier 2 filter on top of the radius, leaving 4. Choosing a
            // listed filter removes it: dropping radius gives 11, and dropping tier too gives all
            // 53 again.
            Refine(4, 2);
            Assert.Contains("\"Showing 1 to 4 of 4\"", Device.Screen());

            Device.ChooseMenuItem("Refine");
            Assert.Contains("menu: Radius: 5 Miles | Tiers: Tier 2 | Clear All | Filter", Device.Screen());
            Device.ChooseMenuItem("Radius: 5 Miles");
            Assert.Contains("\"Showing 1 to 11 of 11\"", Device.Screen());
            Device.ChooseMenuItem("Refine");
            Device.ChooseMenuItem("Tiers: Tier 2");
            Assert.Contains("\"Showing 1 to 50 of 53\"", Device.Screen());

            // Both filters are set again so that Clear All can be shown to remove them together.
            Refine(0, 0);
            Refine(3, 0);
            Device.ChooseMenuItem("Refine");
            Device.ChooseMenuItem("Clear All");
            Assert.Contains("\"Showing 1 to 50 of 53\"", Device.Screen());

            Device.Pick("providerresults_list", 0);
            var detail = Device.Screen();
            Assert.StartsWith("activity: ProviderDetailView", detail);
            Assert.Contains("#providerdetail_name \"Yvette Falgout, MD\"", detail);
        }

        [Fact]
        public void NewSearchStartsOnFirstPageByRelevancy()
        {
            SearchFamilyMedicineInBatonRouge();
            Device.Tap("providerresults_next");
            // Page, sort and two filters all change before going back, so the fresh search must
            // reset each of them.
            Device.Pick("providerresults_sort", 3);
            Refine(3, 0);
            Refine(4, 2);
            Assert.Contains("\"Showing 1 to 4 of 4\"", Device.Screen());
            Device.Back();
            Device.Tap("ProviderSearch_Button");

            var screen = Device.Screen();
            Assert.Contains("#providerresults_sort \"Sort by Relevancy\" (2/4)", screen);
            Assert.Contains("#providerresults_count \"Showing 1 to 50 of 53\"", screen);
        }

        [Fact]
        public Task AboutShowsTheDoctorWhenItsSealCannotBeLoaded() => AppHost.OnOwnServer(async server =>
        {
            FindDoctorTests.OpenFindADoctor(true, null);
            Device.Type("ProviderSearch_Location", "Baton Rouge");
            Device.Type("ProviderSearch_SearchInput", "Cardiology");
            Device.Tap("ProviderSearch_Button");
            Device.Pick("providerresults_list", 0);
            // The server stops only after the detail has loaded, so the about page must show the
            // school without the seal image.
            await server.StopAsync();
            Device.Tap("providerdetail_about");
            var about = Device.Screen();
            Assert.Contains("TextView #about_school \"LSU School of Medicine\"", about);
            Assert.DoesNotContain("#about_bluedistinction <bitmap", about);
        });

        // Refine → Filter, then a facet and one of its values.
        private static void Refine(int facet, int value)
        {
            Device.ChooseMenuItem("Refine");
            Device.ChooseMenuItem("Filter");
            Device.Pick("refine_facets", facet);
            Device.Pick("refine_values", value);
        }
    }
}

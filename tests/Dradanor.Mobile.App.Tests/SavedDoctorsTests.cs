/*
 * Checks saving a doctor from the detail page and how the saved doctors list reflects it. Both
 * tests open row 0 of the Baton Rouge Family Medicine results. The first checks the phone launch,
 * the saved label and the one-entry list. The second saves, removes and expects the empty-list
 * toast.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class SavedDoctorsTests
    {
        [Fact]
        public void DetailCallsAndSavesDoctorThatSavedDoctorsListsAndOpens()
        {
            ProviderResultsTests.SearchFamilyMedicineInBatonRouge();
            Device.Pick("providerresults_list", 0);
            Device.Tap("providerdetail_phone");
            // The phone number goes to the launcher as a tel: address.
            Assert.Contains("launcher: tel:2255550300", Device.Screen());

            Device.Tap("providerdetail_save");
            // Saving and removing each need an OK confirmation before the page shows the change.
            Device.Tap("Ok");
            var detail = Device.Screen();
            Assert.Contains("TextView #providerdetail_saved \"Saved Doctor\"", detail);
            Assert.Contains("Button #providerdetail_remove \"Remove Saved Doctor\"", detail);

            Device.Up();
            Device.ChooseMenuItem("Saved Doctors");
            var popup = Device.Screen();
            Assert.Contains("TextView #count_text \"1 Saved Doctor\"", popup);
            // Row 0 is Adele Arceneaux here, because this search keeps the default sort.
            Assert.Contains("TextView #doctor_name \"Adele Arceneaux, MD\"", popup);

            Device.Pick("saved_doctors_list", 0);
            detail = Device.Screen();
            Assert.StartsWith("activity: ProviderDetailView", detail);
            Assert.Contains("#providerdetail_name \"Adele Arceneaux, MD\"", detail);
            // A doctor opened from the saved list must still show as saved.
            Assert.Contains("#providerdetail_saved \"Saved Doctor\"", detail);
        }

        [Fact]
        public void RemovedDoctorIsNoLongerSaved()
        {
            ProviderResultsTests.SearchFamilyMedicineInBatonRouge();
            Device.Pick("providerresults_list", 0);
            Device.Tap("providerdetail_save");
            Device.Tap("Ok");
            // Removal is done on the same detail page, right after saving.
            Device.Tap("providerdetail_remove");
            Device.Tap("Ok");

            var detail = Device.Screen();
            Assert.DoesNotContain("#providerdetail_saved", detail);
            Assert.Contains("Button #providerdetail_save \"Save Doctor\"", detail);
            Device.Up();
            Device.ChooseMenuItem("Saved Doctors");
            Assert.Contains("toast: \"You currently have no Saved Doctors\"", Device.Screen());
        }
    }
}

/*
 * Opens benefits from the drawer after visiting claims. It checks the benefit type tabs, how they
 * change when the second member is picked, the grouped list and a benefit's details page. It also
 * checks that the secure inquiry button opens the inquiry screen, both at first and after coming
 * back.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class BenefitsTests
    {
        [Fact]
        public void BenefitsListGroupsByTypeAndOpenDetailsAndSecureInquiry()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Tap("home_claims");
            Device.Up();
            Device.Pick("left_drawer", 5);

            var medical = Device.Screen();
            // Brackets mark the selected tab; the first member has three benefit types.
            Assert.Contains("PagerTabStrip #benefits_pager_tabs [MEDICAL] DENTAL VISION", medical);
            // The Saved Claims menu item from the claims screen is not expected here.
            Assert.DoesNotContain("Saved Claims", medical);
            Device.Pick("benefits_member", 1);
            // The newline right after DENTAL means the second member has no VISION tab.
            Assert.Contains("PagerTabStrip #benefits_pager_tabs [MEDICAL] DENTAL\n", Device.Screen());
            Device.Pick("benefits_member", 0);
            Assert.Contains("PagerTabStrip #benefits_pager_tabs [MEDICAL] DENTAL VISION", Device.Screen());
            // This checks the snapshot taken before the member changes, which showed four rows.
            Assert.Contains("ExpandableListView #BenefitListView (4 rows)", medical);
            Device.Pick("benefits_pager_tabs", 1);
            Assert.Contains("\"Dental Care\"", Device.Screen());
            Device.Pick("benefits_pager_tabs", 0);

            // Row 0 is a group; picking it shows its child "Specialist", and row 2 is then
            // expected to open a details web view.
            Device.Pick("BenefitListView", 0);
            Assert.Contains("TextView #childBenefitName \"Specialist\"", Device.Screen());
            Device.Pick("BenefitListView", 2);
            Assert.Contains("WebView #benefitDetailsWebView \"In network: $60 copay per visit.", Device.Screen());

            Device.Tap("secure_inquiry_button");
            Assert.StartsWith("activity: SecureInquiryView", Device.Screen());
            // After backing out twice, the same button is expected to open the inquiry screen
            // again.
            Device.Back();
            Device.Back();
            Device.Tap("secure_inquiry_button");
            Assert.StartsWith("activity: SecureInquiryView", Device.Screen());
        }
    }
}

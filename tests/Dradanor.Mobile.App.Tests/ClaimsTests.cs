/*
 * Each test opens the claims screen from home after a fresh launch. The tests cover the filter
 * (members, status, provider, dates), paging, a claim group and a charge's details, and saving
 * claims, including the one-time confirmation and the saved claims popup. One test runs on its own
 * server, which it stops so that loading saved claims fails.
 */
using System.Globalization;
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class ClaimsTests
    {
        [Fact]
        public void FilterNarrowsTheClaimsAndNextPages()
        {
            OpenClaims();
            // The shared server has 24 claims, shown 20 to a page.
            Assert.Contains("\"Showing 1 to 20 of 24\"", Device.Screen());
            Device.ChooseMenuItem("Filter");
            Device.Pick("claims_viewMembers", 2);
            // Leaving the filter with Back does not apply the member pick, so the next page still
            // counts all 24.
            Device.Back();

            Device.Tap("tvNext");
            Assert.Contains("\"Showing 21 to 24 of 24\"", Device.Screen());
            Assert.Contains("#tvPageNumber \"Page 2\"", Device.Screen());

            Device.ChooseMenuItem("Filter");
            Device.Pick("claims_viewMembers", 2);
            Device.Pick("claims_viewStatus", 1);
            // Confirmed with Done, member row 2 and status row 1 leave 8 claims, none for Jordan
            // Doe and none in progress.
            Device.Tap("claimsFilterDone");
            var screen = Device.Screen();
            Assert.Contains("\"Showing 1 to 8 of 8\"", screen);
            Assert.DoesNotContain("Jordan Doe", screen);
            Assert.DoesNotContain("In Progress", screen);
            Assert.DoesNotContain("tvEmptyMsg", screen);

            Device.ChooseMenuItem("Filter");
            Device.Pick("claims_viewProviders", 1);
            Device.Tap("claimsFilterDone");
            // Picking provider row 1 leaves no matching claims, so the empty message appears.
            Assert.Contains("#tvEmptyMsg \"No claims match your search.\"", Device.Screen());
        }

        [Fact]
        public void GroupRowOpensItsChargesAndAChargeItsDetails()
        {
            OpenClaims();

            // Row 2 is a claim group; its screen lists its two charges.
            Device.Pick("claimDetailsListView", 2);
            var group = Device.Screen();
            Assert.StartsWith("activity: ClaimGroupView", group);
            Assert.Contains("\"There are 2 charges for this claim.\"", group);

            Device.Pick("claims_list", 1);
            var detail = Device.Screen();
            Assert.StartsWith("activity: ClaimsDetailView", detail);
            Assert.Contains("TextView \"E48291075\"", detail);
            Assert.Contains("TextView \"$42.00\"", detail);
            // The charge shows $42.00 as one amount and $28 under claim_amount.
            Assert.Contains("#claim_amount \"$28\"", detail);

            Device.Tap("claimdetail_save_button");
            // Saving asks for confirmation, and the button reads "Saved" only after Ok.
            Device.Tap("Ok");
            Assert.Contains("#claimdetail_save_button \"Saved\"", Device.Screen());

            Device.Tap("btnSecureInquiry");
            Assert.StartsWith("activity: SecureInquiryView", Device.Screen());
        }

        [Fact]
        public void SavedClaimsAskOnceListOpenAndClear()
        {
            OpenClaims();
            Device.ChooseMenuItem("Saved Claims");
            Assert.Contains("toast: \"You currently have no Saved Claims\"", Device.Screen());

            Device.Tap("item_favorite_button", 9);
            Assert.Contains("dialog: \"Save Claim\"", Device.Screen());
            // Ticking the dialog's check box before Ok stops the dialog from appearing on later
            // saves, as the row 3 save shows.
            Device.Tap("alertCheckBox");
            Device.Tap("Ok");
            Device.Tap("item_favorite_button", 3);
            Assert.DoesNotContain("dialog:", Device.Screen());

            Device.ChooseMenuItem("Filter");
            Device.Tap("claimsFilterDone");
            // Applying the filter reloads the list; splitting on the marker gives one more part
            // than it has matches, so 3 parts mean 2 saved claims.
            Assert.Equal(2, Device.Screen().Split("#item_favorite_button \"Saved\"").Length - 1);

            Device.ChooseMenuItem("Saved Claims");
            var saved = Device.Screen();
            Assert.Contains("#count_text \"2 Saved Claims\"", saved);
            // Only the popup part of the screen is searched; the claim dated 25 days ago must come
            // before the one dated 380 days ago.
            Assert.Matches($"\"{DateTime.Today.AddDays(-25).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)}\"(.|\n)*\"{DateTime.Today.AddDays(-380).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)}\"", saved[saved.IndexOf("popup:")..]);
            Device.Pick("saved_claims_list", 1);
            Assert.StartsWith("activity: ClaimsDetailView", Device.Screen());

            Device.Back();
            Device.ChooseMenuItem("Saved Claims");
            Device.Tap("button_clear_all");
            Device.Tap("Ok");
            Device.ChooseMenuItem("Saved Claims");
            Assert.Contains("toast: \"You currently have no Saved Claims\"", Device.Screen());
        }

        [Fact]
        public Task SavedClaimsSayWhenTheyCannotBeLoaded() => AppHost.OnOwnServer(async server =>
        {
            OpenClaims();
            Device.Tap("item_favorite_button", 9);
            Device.Tap("Ok");
            // The server is stopped after a claim is saved, so opening Saved Claims cannot load
            // them and the count text shows the error.
            await server.StopAsync();
            Device.ChooseMenuItem("Saved Claims");
            Assert.Contains("#count_text \"Your saved claims could not be loaded. Please try again.\"", Device.Screen());
        });

        [Fact]
        public void DatePickerOpenWhileTheScreenIsRecreatedClosesAndOpensAgain()
        {
            OpenClaims();
            Device.ChooseMenuItem("Filter");
            Device.Tap("claims_viewBeginningDate");
            // Recreate runs through Device.Run while the date picker is open; afterwards the
            // picker is gone and opening it again works.
            Device.Run(() => Device.CurrentActivity.Recreate());
            Assert.DoesNotContain("#datePicker", Device.Screen());
            Device.ChooseMenuItem("Filter");
            Device.Tap("claims_viewBeginningDate");
            Assert.Contains("#datePicker", Device.Screen());
        }

        // Days from today typed into a date picker; the start and end dates the filter then shows, as years back and days on.
        [Theory]
        [InlineData("claims_viewBeginningDate", 3650, 0, 0, 0, 1)]
        [InlineData("claims_viewBeginningDate", -5000, 3, -1, 0, 0)]
        [InlineData("claims_viewEndingDate", -5000, 3, 0, 3, 1)]
        [InlineData("claims_viewEndingDate", 3650, 3, 0, 0, 1)]
        public void DatePickersKeepTheStartBeforeTheEnd(string field, int typedDays, int startYears, int startDays, int endYears, int endDays)
        {
            // Worked example, row two: a start typed 5000 days back gives a start of today minus 3
            // years minus 1 day and an end of tomorrow. Row one: a start typed 10 years ahead
            // gives a start of today.
            var today = DateTime.Today;
            var start = today.AddYears(-startYears).AddDays(startDays);
            var end = today.AddYears(-endYears).AddDays(endDays);
            OpenClaims();
            Device.ChooseMenuItem("Filter");

            Device.Tap(field);
            // The picker takes yyyy-MM-dd, while the filter fields show MM/dd/yyyy in the
            // invariant culture.
            Device.Type("datePicker", today.AddDays(typedDays).ToString("yyyy-MM-dd"));
            Device.Tap("OK");

            var screen = Device.Screen();
            Assert.Contains($"#claims_viewBeginningDate [{start.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)}]", screen);
            Assert.Contains($"#claims_viewEndingDate [{end.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)}]", screen);
        }

        /// <summary>
        /// Launches afresh, then opens claims through the home screen's claims button.
        /// </summary>
        private static void OpenClaims()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Tap("home_claims");
        }
    }
}

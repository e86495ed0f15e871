/*
 * Signs in, opens My Costs & Balances from the drawer, and checks three things: switching member
 * changes the plan tabs, a list row shows its carryover amount, and the contribution and
 * distribution labels open their explanation popups.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class CostsAndBalancesTests
    {
        [Fact]
        public void CostsListGroupsAmountsAndHraPopups()
        {
            AppHost.Launch();
            Device.Up();
            // Drawer item 0 is the log-in entry, so the member is signed in before item 6, My
            // Costs & Balances, is picked.
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", 6);

            Assert.Contains("PagerTabStrip #fragment_costsandbalances_pager_tabs [MEDICAL] DENTAL VISION", Device.Screen());
            Device.Pick("fragment_costsandbalances_member", 1);
            // The trailing newline pins that this member's tab strip ends after DENTAL, with no
            // VISION tab.
            Assert.Contains("PagerTabStrip #fragment_costsandbalances_pager_tabs [MEDICAL] DENTAL\n", Device.Screen());
            Device.Pick("fragment_costsandbalances_member", 0);
            Assert.Contains("PagerTabStrip #fragment_costsandbalances_pager_tabs [MEDICAL] DENTAL VISION", Device.Screen());
            Device.Pick("cost_and_balances_list_view", 4);
            Assert.Contains("TextView #item_carryover_remaining \"$250.00\"", Device.Screen());

            Device.Tap("item_allocation_text");
            Assert.Contains("Contribution is money an employer pays into an HRA for each employee.", Device.Screen());
            Device.Tap("Done");
            Device.Tap("item_distribution_text");
            Assert.Contains("Distribution is money an employee receives for approved medical expenses.", Device.Screen());
        }
    }
}

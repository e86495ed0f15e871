/*
 * Drives the launched app through its navigation drawer and contract pickers to check what changes
 * when the member moves to the second contract, which the assertions expect to be inactive. The
 * first test checks the coverage status, the plan title and the ID card message, then switches
 * back. The theory checks that the benefits and costs screens show a no-coverage message. All
 * tests run in AppCollection, so they share one server started by ServerFixture.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class AccountTests
    {
        [Fact]
        public void AccountSwitchesToTheInactivePlanAndBack()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", 0);
            Assert.Contains("TextView #tvAFC_SubscriberName \"Jordan Doe\"", Device.Screen());

            // Row 1 of this contract picker is expected to be the inactive Community Blue plan, so
            // the status reads "Inactive".
            Device.Pick("spAFC_Contracts", 1);
            Assert.Contains("TextView #tvAFC_CoverageStatus \"Inactive\"", Device.Screen());
            Device.Up();
            Assert.Contains("TextView \"Community Blue // XUC330718264\"", Device.Screen());
            Device.Pick("left_drawer", 3);
            // Drawer row 3 is the screen that, with this plan chosen, explains it is unavailable
            // because coverage is inactive.
            Assert.Contains("because your coverage is inactive", Device.Screen());

            Device.Up();
            Device.Pick("left_drawer", 0);
            // On this screen the contract picker is spAFN_Contracts, and its row 1 is expected to
            // bring back the Blue Choice PPO plan.
            Device.Pick("spAFN_Contracts", 1);
            Device.Up();
            Assert.Contains("TextView \"Blue Choice PPO // XUA482913570\"", Device.Screen());
        }

        /// <summary>
        /// Drawer row 5 leads to benefits and row 6 to costs and balances, judged by the message
        /// each row expects.
        /// </summary>
        [Theory]
        [InlineData(5, "Benefits information is currently unavailable because you do not have active coverage.")]
        [InlineData(6, "Costs and balances information is currently unavailable because you do not have active coverage.")]
        public void InactivePlanShowsNoCoverageMessage(int drawerRow, string message)
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Pick("spAFC_Contracts", 1);

            Device.Up();
            Device.Pick("left_drawer", drawerRow);

            Assert.Contains(message, Device.Screen());
        }
    }
}

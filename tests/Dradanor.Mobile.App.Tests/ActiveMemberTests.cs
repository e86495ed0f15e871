/*
 * For the benefits, costs and ID card screens (drawer rows 5, 6 and 3), picks the second member in
 * that screen's member picker. It then checks that the picker shows "Riley Doe" as item 2 of 2 and
 * that the screen shows content for that member.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class ActiveMemberTests
    {
        [Theory]
        [InlineData(5, "benefits_member", null, "ExpandableListView #BenefitListView (4 rows)")]
        [InlineData(6, "fragment_costsandbalances_member", "cost_and_balances_list_view", "\"Riley Doe // In-Network Deductible\"")]
        [InlineData(3, "idcardmember", null, "ImageView #idcardfront <bitmap")]
        public void ChoosingTheDependentReloadsTheScreenForThem(int drawerRow, string picker, string list, string expected)
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", drawerRow);

            Device.Pick(picker, 1);
            // Only the costs case names a second list; its row 2 is picked so the dependent's
            // deductible row is on screen.
            if (list != null)
            {
                Device.Pick(list, 2);
            }

            var screen = Device.Screen();
            Assert.Contains($"MvxSpinner #{picker} \"Riley Doe\" (2/2)", screen);
            Assert.Contains(expected, screen);
        }
    }
}

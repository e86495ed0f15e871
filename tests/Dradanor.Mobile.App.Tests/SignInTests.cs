using AndroidHost;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class SignInTests
    {
        [Fact]
        public void SigningInFromDrawerLoadsMemberSummaryIntoSession()
        {
            AppHost.Launch();
            Device.Up();

            Device.Pick("left_drawer", 0);

            var session = Mvx.IoCProvider.Resolve<AppSession>();
            Assert.True(session.LoggedIn);
            Assert.Equal("Jordan", session.MemberSummary.FirstName);
            Assert.Equal(session.MemberSummary.ActiveMemberList[0].CimKey, session.ActiveMember.CimKey);
            Assert.Contains("menu: Settings | Contact Us | Help | FAQ | Nondiscrimination Notice | Language Assistance | Log Out", Device.Screen());
        }
    }
}

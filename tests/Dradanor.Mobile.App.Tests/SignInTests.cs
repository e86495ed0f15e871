/*
 * Checks sign-in and sign-out from the drawer by reading the shared AppSession from the MvvmCross
 * container along with the screen dump.
 */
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
            // After sign-in the active member is the first entry of the summary's active member
            // list, matched by CimKey.
            Assert.Equal(session.MemberSummary.ActiveMemberList[0].CimKey, session.ActiveMember.CimKey);
            // The menu only lists Log Out once signed in.
            Assert.Contains("menu: Settings | Contact Us | Help | FAQ | Nondiscrimination Notice | Language Assistance | Log Out", Device.Screen());
        }

        [Fact]
        public void SigningOutClearsSessionEndsServerSessionAndRestoresLogInItem()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);

            Device.ChooseMenuItem("Log Out");

            var session = Mvx.IoCProvider.Resolve<AppSession>();
            Assert.False(session.LoggedIn);
            Assert.Null(session.AuthResponse);
            Assert.Null(session.MemberSummary);
            var screen = Device.Screen();
            // Log out also sends the browser to the server's sso/idp/startSLO.ping address.
            Assert.Contains("browser: " + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "sso/idp/startSLO.ping", screen);
            Assert.DoesNotContain("Log Out", screen);
            Device.Up();
            Assert.Contains("\"Log in for a better app experience »\"", Device.Screen());

            // Drawer item 0 is the log-in entry again, and picking it signs the same session
            // object back in.
            Device.Pick("left_drawer", 0);
            Assert.True(session.LoggedIn);
        }
    }
}

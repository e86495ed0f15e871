/*
 * Checks the home screen: the greeting before and after sign-in, the benefits shortcut when signed
 * out, the promotion image and its link, and when the terms dialog is asked. Some checks read app
 * state straight from the MvvmCross container, as well as reading the screen dump.
 */
using AndroidHost;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using MvvmCross;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class HomeTests
    {
        [Fact]
        public void GreetingChangesAtOnceOnSignInAndSignOut()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Assert.Contains("#home_title \"Welcome, Jordan!\"", Device.Screen());

            Device.ChooseMenuItem("Log Out");

            // After log out the title falls back to a time-based greeting, so the expected text is
            // computed by the same method rather than fixed.
            Assert.Contains($"#home_title \"{HomeViewModel.GetTitleFromTime()}\"", Device.Screen());
        }

        [Fact]
        public void MyBenefitsSignedOutSignsInAndOpensBenefits()
        {
            AppHost.Launch();

            // Tapping My Benefits while signed out must sign in by itself before opening the
            // benefits pager.
            Device.Tap("home_benefits");

            Assert.True(Mvx.IoCProvider.Resolve<AppSession>().LoggedIn);
            Assert.Contains("#benefits_pager", Device.Screen());
        }

        [Fact]
        public void HomeShowsThePromotionAndTappingItOpensItsAddress()
        {
            AppHost.Launch();
            Assert.Contains("ImageView #home_promotion <bitmap 1x1>", Device.Screen());

            Device.Tap("home_promotion");

            Assert.Contains("browser: " + Environment.GetEnvironmentVariable("DRADANOR_SERVER") + "site/flu-shots", Device.Screen());
        }

        [Fact]
        public void TermsAreAskedOnceUntilTheAppSettingsAreReset()
        {
            AppHost.Launch(termsAccepted: false);
            Assert.Contains($"dialog: \"{HomeViewModel.TermsTitle}\"", Device.Screen());

            // Accepting once must keep the dialog away on a later return to home.
            Device.Tap("Ok");
            Device.ChooseMenuItem("Settings");
            Device.Back();
            Assert.DoesNotContain(HomeViewModel.TermsTitle, Device.Screen());

            Device.ChooseMenuItem("Settings");
            // Resetting the app settings through Device.Run must make the next return to home ask
            // for the terms again.
            Device.Run(() => Mvx.IoCProvider.Resolve<IAppSettingsService>().ResetAppSettings(false));
            Device.Back();
            Assert.Contains($"dialog: \"{HomeViewModel.TermsTitle}\"", Device.Screen());
        }
    }
}

/*
 * Signs in, opens the ID card from drawer item 3, checks both card images, then taps add to Google
 * Wallet with a given list of installed packages.
 */
using AndroidHost;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class IdCardTests
    {
        [Theory]
        [InlineData("com.google.android.apps.walletnfcrel", "launcher: {0}wallet/google/save/")]
        [InlineData("", "Google Wallet app is required to add the pass.")]
        public void IdCardShowsBothSidesAndAddsThePassToGoogleWallet(string packages, string expected)
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.Up();
            Device.Pick("left_drawer", 3);
            Assert.Contains("ImageView #idcardfront <bitmap", Device.Screen());
            Assert.Contains("ImageView #idcardback <bitmap", Device.Screen());

            // DRADANOR_PACKAGES is set only around the tap and cleared in finally, so it cannot
            // leak into later tests. An empty list makes the app show the required-app message
            // instead of launching.
            Environment.SetEnvironmentVariable("DRADANOR_PACKAGES", packages);
            try
            {
                Device.Tap("wrapperAddToGoogleWallet");
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRADANOR_PACKAGES", null);
            }

            // {0} is filled with DRADANOR_SERVER. The second row has no placeholder, so Format
            // leaves it unchanged.
            Assert.Contains(string.Format(expected, Environment.GetEnvironmentVariable("DRADANOR_SERVER")), Device.Screen());
        }
    }
}

/*
 * Takes the certificate validation callback from the app's named HTTP handler chain and calls it
 * through Device.Run. It is called with the bundled pinned certificate and with a new self-signed
 * certificate for the same host name. The pinned one is accepted, the other is refused with a
 * "Secure Connection Failed" dialog, and it is accepted once the bypass flag is turned on.
 */
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AndroidHost;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models.Settings;
using Dradanor.Mobile.App.Core.Services;
using MvvmCross;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class CertificatePinningTests
    {
        [Fact]
        public void PlanAddressIsAcceptedOnlyWithThePinnedCertificate()
        {
            AppHost.Launch();
            // The flag is set to disabled so pinning is enforced whatever the loaded config says.
            Mvx.IoCProvider.Resolve<AppConfig>().BypassCertificatePinningFeatureFlag = new FeatureFlag { FlagIsEnabled = false };
            HttpMessageHandler handler = Mvx.IoCProvider.Resolve<IHttpMessageHandlerFactory>().CreateHandler(HttpClientService.Name);
            // The factory's handler may be wrapped in DelegatingHandlers; the innermost one is
            // expected to be an HttpClientHandler, or the cast below throws.
            while (handler is DelegatingHandler outer)
            {
                handler = outer.InnerHandler;
            }

            var validate = ((HttpClientHandler)handler).ServerCertificateCustomValidationCallback;
            var request = new HttpRequestMessage(HttpMethod.Get, "https://www.healthplan.example/businessservice/");
            var pinned = X509CertificateLoader.LoadCertificateFromFile(Path.Combine(AppContext.BaseDirectory, "Assets", "Certificates", "healthplan.cer"));
            using var key = RSA.Create(2048);
            // Valid from yesterday to tomorrow with the same subject, so only its key differs from
            // the pinned certificate, not its dates or name.
            var other = new CertificateRequest("CN=healthplan.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));

            var accepted = false;
            // SslPolicyErrors.None is passed, so pinning alone decides the result.
            Device.Run(() => accepted = validate(request, pinned, null, SslPolicyErrors.None));
            Assert.True(accepted);
            Assert.DoesNotContain("Secure Connection Failed", Device.Screen());

            Device.Run(() => accepted = validate(request, other, null, SslPolicyErrors.None));
            Assert.False(accepted);
            Assert.Contains("dialog: \"Secure Connection Failed\"", Device.Screen());

            // The same FeatureFlag object is changed in place, and the same callback is called
            // again, now expected to accept the unpinned certificate.
            Mvx.IoCProvider.Resolve<AppConfig>().BypassCertificatePinningFeatureFlag.FlagIsEnabled = true;
            Device.Run(() => accepted = validate(request, other, null, SslPolicyErrors.None));
            Assert.True(accepted);
        }
    }
}

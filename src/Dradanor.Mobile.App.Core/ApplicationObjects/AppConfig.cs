/*
 * Builds every server endpoint the app calls from one base address plus fixed paths. It also holds
 * app-wide settings, feature flags and a fallback promotion. The base comes from an environment
 * variable that is read again on every property access, so a change takes effect on the next read.
 * Static members serve code that has no config instance, and instance members are reached through
 * the resolved AppConfig object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.Interfaces.Help;
using Dradanor.Mobile.App.Core.Models.Promotions;
using Dradanor.Mobile.App.Core.Models.Settings;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class AppConfig
    {
        private const string ServerVariable = "DRADANOR_SERVER";
        private const string DefaultServer = "http://127.0.0.1:5080/";
        private const string ClientSecretVariable = "DRADANOR_CLIENT_SECRET";

        public enum Environment
        {
            Test,
            Prod
        }

        public static Environment CurrentEnvironment { get; } = Environment.Prod;

        /// <summary>
        /// Falls back to the built-in default when the variable is unset, empty or whitespace. A
        /// missing trailing slash is added, so each URL below can append its path directly without
        /// doubling or dropping a separator.
        /// </summary>
        private static string Server
        {
            get
            {
                var server = System.Environment.GetEnvironmentVariable(ServerVariable);
                if (string.IsNullOrWhiteSpace(server))
                    server = DefaultServer;

                return server.EndsWith("/") ? server : server + "/";
            }
        }

        public static string BusinessServiceUriBase => $"{Server}businessservice/";

        public static string AuthenticatedFindDoctorUriBase => $"{Server}findcare/member/";

        public static string PrivacyPolicyUrl => $"{Server}site/privacy-policy";

        public static string GoogleGeocodeUriBase => $"{Server}googleapis/";

        /// <summary>
        /// Null when the variable is not set; nothing here supplies a default.
        /// </summary>
        public static string PingClientSecret => System.Environment.GetEnvironmentVariable(ClientSecretVariable);

        public string PublicUriBase => $"{Server}public-content/";

        public string PingUriBase => $"{Server}sso/";

        public string PingClientID => "dradanor-mobile";

        public string ServiceAvailabilityUrl => $"{Server}config/service-availability";

        public string VersionCheckUrl => $"{Server}config/version-check";

        /// <summary>
        /// This is a format template, not a ready URL: string.Format fills {0} with latitude and
        /// {1} with longitude.
        /// </summary>
        public string UnauthFindDoctorUriBase => Server + "findcare/?lat={0}&lng={1}";

        public string PublicSiteUrl => $"{Server}site/";

        public string RegistrationUri => $"{Server}site/registration";

        public string OtherLanguagesUrl => $"{Server}site/other-languages";

        public string NonDiscriminationUrl => $"{Server}site/non-discrimination";

        public string InjuryorIllnessUri => $"{Server}site/injury-or-illness";

        public string FindAPlanUrl => $"{Server}site/find-a-plan";

        public string FindAPlanTitle => "Find a Plan";

        public string ProviderSealsUrl => $"{Server}images/seals/";

        public IList<string> Certificates { get; } = new List<string> { "Certificates/healthplan.cer" };

        public AppSettings SettingsModel { get; set; }

        public FeatureFlag SubrogationFeatureFlag { get; set; }

        public FeatureFlag BypassCertificatePinningFeatureFlag { get; set; }

        /// <summary>
        /// A new object is built on every read. Its window runs from DateTime.MinValue to
        /// DateTime.MaxValue, so any date falls inside it, and it points at the public site.
        /// </summary>
        public Promotion DefaultPromotion => new Promotion
        {
            Id = "default",
            Url = PublicSiteUrl,
            Order = 0,
            Default = true,
            StartDate = DateTime.MinValue,
            EndDate = DateTime.MaxValue
        };

        /// <summary>
        /// Resolves the help configuration from the container on each call, so this URL comes from
        /// that service and not from the server base.
        /// </summary>
        public Task<string> AppHelpUrl()
        {
            return Mvx.IoCProvider.Resolve<IHelpConfig>().GetHelpUrl();
        }
    }
}

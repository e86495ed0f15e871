/*
 * Checks a server's TLS certificate against certificates read from local files, but only for hosts
 * that BusinessService.ValidateDomainIsDradanor accepts; other hosts pass when there are no SSL
 * policy errors. ValidateCertificates has the shape of a RemoteCertificateValidationCallback,
 * while ValidateWebViewCertificates sends a request through CheckUrl and retries on cancellation.
 * A pinning rejection publishes two messenger messages. The pinned certificate sequence is built
 * from the paths on first use and kept in _certificates.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Dradanor.Mobile.App.Core.Messages;
using MvvmCross;
using Polly;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.Pinning
{
    public abstract class BaseCertificatePinning : ICertificatePinning, IDisposable
    {
        const string MissingCertificatePathError = "Missing certificate paths.";
        private readonly AppConfig _appConfig;
        private readonly ILocalFileSystemService _localFileSystemService;
        private readonly IHttpClientService _httpClientService;
        private readonly IEnumerable<string> _certificatePaths;
        private readonly MvvmCross.Plugin.Messenger.IMvxMessenger _messenger;
        protected readonly IBusinessService BusinessService;
        /// <summary>
        /// Retries only TaskCanceledException, three times after the first try, waiting 100, 200
        /// and then 300 ms (retryCount * 100).
        /// </summary>
        private readonly AsyncRetryPolicy _asyncRetryTaskCanceledPolicy;

        protected IEnumerable<X509Certificate> _certificates;
        protected readonly IFeatureFlagsService _featureFlagsService;

        /// <summary>
        /// featureFlagsService is the one dependency stored without ThrowIfNull, and an empty
        /// certificatePaths list is rejected with ArgumentOutOfRangeException.
        /// </summary>
        protected BaseCertificatePinning(ILocalFileSystemService localFileSystemService,
                                          IHttpClientService httpClientService,
                                          IBusinessService businessService,
                                          IList<string> certificatePaths,
                                          MvvmCross.Plugin.Messenger.IMvxMessenger messenger,
                                          IFeatureFlagsService featureFlagsService)
        {
            // AppConfig is resolved from the MvvmCross container rather than injected, so it must
            // be registered before any subclass is built; ValidateCertificates reads its bypass
            // flag.
            this._appConfig = Mvx.IoCProvider.Resolve<AppConfig>();

            _asyncRetryTaskCanceledPolicy = Policy
                   .Handle<System.Threading.Tasks.TaskCanceledException>()
                   .WaitAndRetryAsync(3, retryCount => TimeSpan.FromMilliseconds(retryCount * 100));

            _messenger = messenger.ThrowIfNull(nameof(messenger));
            _localFileSystemService = localFileSystemService.ThrowIfNull(nameof(localFileSystemService));
            _httpClientService = httpClientService.ThrowIfNull(nameof(httpClientService));
            certificatePaths.ThrowIfNull(nameof(certificatePaths));
            if (!certificatePaths.Any())
                throw new ArgumentOutOfRangeException(nameof(certificatePaths), MissingCertificatePathError);
            _certificatePaths = certificatePaths.ThrowIfNull(nameof(certificatePaths));
            BusinessService = businessService.ThrowIfNull(nameof(businessService));
            _featureFlagsService = featureFlagsService;
        }

        /// <summary>
        /// Returns true in three cases: the url is outside the accepted domain and no request is
        /// sent, CheckUrl succeeds, or the call still ends in TaskCanceledException after all four
        /// attempts. Any other exception gives false, and every exception is logged.
        /// </summary>
        public async Task<bool> ValidateWebViewCertificates(string url)
        {
            bool retValue = true;
            try
            {
                if (BusinessService.ValidateDomainIsDradanor(url))
                {
                    await _asyncRetryTaskCanceledPolicy.ExecuteAsync(async () =>
                    {
                        await _httpClientService.CheckUrl(url);
                    });
                }
            }
            catch (Exception ex)
            {
                // Cancellation is not counted as a failed check, so the result stays true.
                if(!(ex is TaskCanceledException))
                {
                    retValue = false;
                }

                var logData = new Dictionary<string, string>
                    {
                        {
                            LogApplicationObject.CLASS, nameof(BaseCertificatePinning)
                        },
                        {
                            LogApplicationObject.METHOD, nameof(ValidateWebViewCertificates)
                        },
                        {
                            "URL",
                            url
                        }
                    };

                Logger.Log(LogType.Error, ex, logData);
            }

            return retValue;
        }

        /// <summary>
        /// For accepted hosts with pinning on, the result depends only on whether the presented
        /// certificate equals one of the pinned ones, and it replaces the policy-error result from
        /// above. Pinning is skipped only when the bypass flag exists and FlagIsEnabled is true; a
        /// missing flag or a null value keeps it on.
        /// </summary>
        public bool ValidateCertificates(object sender, X509Certificate certificate, X509Chain chain,
            SslPolicyErrors sslpolicyerrors)
        {
            if (!BusinessService.ValidateDomainIsDradanor(sender))
            {
                return sslpolicyerrors == SslPolicyErrors.None;
            }

            var isValid = sslpolicyerrors == SslPolicyErrors.None;

            if (_appConfig.BypassCertificatePinningFeatureFlag?.FlagIsEnabled != true)
            {
                isValid = Certificates.Any(cert => cert.Equals(certificate));
                SendMessageIfCertIsNotValid(isValid);
            }

            return isValid;
        }

        /// <summary>
        /// Publishes nothing for a valid certificate; otherwise it sends DataLoadedMessage with
        /// false first, then CertificatePinningMessage.
        /// </summary>
        protected void SendMessageIfCertIsNotValid(bool isValid)
        {
            if (!isValid)
            {
                _messenger.Publish(new DataLoadedMessage(this, false));
                _messenger.Publish(new CertificatePinningMessage(this));
            }
        }

        /// <summary>
        /// Lazy: each enumeration reads every path again through RetrieveFile.
        /// </summary>
        protected IEnumerable<byte[]> RawCertificates =>
            _certificatePaths.Select(certPath => _localFileSystemService.RetrieveFile(certPath));

        private IEnumerable<X509Certificate> Certificates => _certificates ?? (_certificates = GetCertificates());

        IEnumerable<X509Certificate> GetCertificates()
        {
            return RawCertificates.Select(cert => new X509Certificate(cert));
        }

        public virtual void Dispose()
        {

        }
    }
}

/*
 * Android subclass of the shared certificate pinning logic that adds no behavior. It passes the
 * file system, HTTP client, business and feature-flag services, the certificate paths and the
 * messenger straight to the base constructor.
 */
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Dradanor.Mobile.App.Core.Pinning;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Droid.Pinning
{
    public class CertificatePinning : BaseCertificatePinning
    {
        public CertificatePinning(ILocalFileSystemService localFileSystemService,
                                  IHttpClientService httpClientService,
                                  IBusinessService businessService,
                                  IList<string> certificatePaths,
                                  IMvxMessenger messenger,
                                  IFeatureFlagsService featureFlagsService)
            : base(localFileSystemService, httpClientService, businessService, certificatePaths, messenger, featureFlagsService)
        {
        }
    }
}

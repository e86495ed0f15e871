/*
 * Fetches the app version check model from the configured URL, resolving AppConfig from the IoC
 * container at construction.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.VersionCheck;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services.VersionCheck
{
    public class VersionCheckService : BaseService, IVersionCheckService
    {
        private readonly AppConfig _appConfig;

        public VersionCheckService(IHttpClientService httpClientService)
            : base(httpClientService)
        {
            _appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
        }

        public async Task<VersionModel> GetVersionCheck()
        {
            // The default bAddHeaders of true sends the GET through SendRequest with the bearer
            // token when one is stored, the registered headers and retries; failures propagate as
            // exceptions.
            return await _httpClientService.GetAsync<VersionModel>(_appConfig.VersionCheckUrl);
        }
    }
}

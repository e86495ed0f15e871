/*
 * Fetches promotion content from the public API for a device type and clears cached promotion
 * data. The HTTP call goes through the base service's client, and clearing is handed to the local
 * data service. The configuration holding the public URI base is resolved from the MvvmCross
 * container in the constructor.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.Promotions;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services.Promotions
{
    public class PromotionService : BaseService, IPromotionService
    {
        private const string PromotionsUri = "promotions/";
        private readonly AppConfig _appConfig;
        private readonly ILocalDataService _localDataService;

        public PromotionService(IHttpClientService httpClientService, ILocalDataService localDataService)
            : base(httpClientService)
        {
            _localDataService = localDataService;
            _appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
        }

        public async Task<PromotionsModel> GetPromotionsAsync(PromotionDeviceType deviceType)
        {
            // The URI is the public base, then "promotions/", then the enum value's name.
            return await _httpClientService.GetAsync<PromotionsModel>($"{_appConfig.PublicUriBase}{PromotionsUri}{deviceType}", false);
        }

        public void ClearPromotionsData()
        {
            _localDataService.ClearPromotionsData();
        }
    }
}

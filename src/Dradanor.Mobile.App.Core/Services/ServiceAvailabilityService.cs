/*
 * Fetches the service availability model from the configured URL through the shared HTTP client
 * service.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services
{
    class ServiceAvailabilityService : BaseService, IServiceAvailabilityService
    {
        AppConfig AppConfig { get; set; }
      
        public ServiceAvailabilityService(IHttpClientService httpClientService): base(httpClientService)
        {
            // AppConfig comes from the IoC container at construction, not from a constructor
            // argument.
            AppConfig = Mvx.IoCProvider.Resolve<AppConfig>();
        }

        public async Task<ServiceAvailabilityModel> GetServiceAvailabilityModel()
        {
            // Passing false skips the bearer token and extra headers but keeps retries; failures
            // and JSON errors reach the caller as exceptions.
            return await _httpClientService.GetAsync<ServiceAvailabilityModel>(AppConfig.ServiceAvailabilityUrl,false);
        }
    }
}

/*
 * Fetches benefit summaries and benefit details by posting the caller's IBaseRequest through
 * IHttpClientService. The target URI of each call comes from the GetUri member of the result model
 * type, expanded by CreateUrl.
 */
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Benefits;

namespace Dradanor.Mobile.App.Core.Services.Benefits
{
    public class BenefitsService : IBenefitsService
    {
        private readonly IHttpClientService _httpClientService;

        public BenefitsService(IHttpClientService httpClientService)
        {
            _httpClientService = httpClientService;
        }

        public async Task<BenefitsModel> GetBenefitsModel(IBaseRequest requestModel)
        {
            // The request is checked before any network call, and the same request type serves
            // both endpoints.
            requestModel.ThrowIfNull(nameof(requestModel));
            return await _httpClientService.PostAsync<BenefitsModel, IBaseRequest>(BenefitsModel.GetUri.CreateUrl(), requestModel);
        }

        public async Task<BenefitDetailsModel> GetBenefitDetailsModel(IBaseRequest requestModel)
        {
            requestModel.ThrowIfNull(nameof(requestModel));
            return await _httpClientService.PostAsync<BenefitDetailsModel, IBaseRequest>(BenefitDetailsModel.GetUri.CreateUrl(), requestModel);
        }
    }
}

/*
 * Gives async access to three public provider endpoints: the full provider network list, a paged
 * provider search returning a faceted result, and suggested search. Each is a single POST through
 * IHttpClientService, with the relative path turned into a full URL by CreateUrl and the response
 * deserialized to the requested type.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Proxies;
using Dradanor.Mobile.App.Core.Models.Providers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.Proxies
{
    public class PortalsPublicBusinessServiceProxy : IPortalsPublicBusinessServiceProxy
    {
        /// <summary>
        /// Relative paths; CreateUrl expands each one at call time.
        /// </summary>
        private const string ProviderNetworkAllUri = "public/v1/ProviderNetwork/All";
        private const string SearchUri = "public/v2/Provider/Search";
        private const string SuggestedSearchUri = "public/v1/Provider/SuggestedSearch";
        private readonly IHttpClientService _httpClientService;

        public PortalsPublicBusinessServiceProxy(IHttpClientService httpClientService)
        {
            _httpClientService = httpClientService;
        }

        public async Task<ICollection<ProviderNetworkModel>> AllProviderNetworksAsync()
        {
            // Posts with a null body, since this call has no query.
            return await _httpClientService.PostAsync<ICollection<ProviderNetworkModel>>(ProviderNetworkAllUri.CreateUrl(), null);
        }

        public async Task<FacetedResult> SearchAsync(PagedSearchQuery query)
        {
            return await _httpClientService.PostAsync<FacetedResult, PagedSearchQuery>(SearchUri.CreateUrl(), query);
        }

        public async Task<IEnumerable<SuggestionResultItem>> SuggestedSearchAsync(SuggestQuery query)
        {
            return await _httpClientService.PostAsync<IEnumerable<SuggestionResultItem>, SuggestQuery>(SuggestedSearchUri.CreateUrl(), query);
        }
    }
}

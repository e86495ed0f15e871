using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Interfaces.Proxies
{
    public interface IPortalsPublicBusinessServiceProxy
    {
        /// <summary>
        /// Takes no arguments and returns all networks.
        /// </summary>
        Task<ICollection<ProviderNetworkModel>> AllProviderNetworksAsync();

        /// <summary>
        /// Searches the Search Service via the Api endpoint using the query model passed in.
        /// Returns a FacetedResult.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        Task<FacetedResult> SearchAsync(PagedSearchQuery query);

        /// <summary>
        /// Takes a SuggestQuery, which is separate from the PagedSearchQuery used by SearchAsync.
        /// </summary>
        Task<IEnumerable<SuggestionResultItem>> SuggestedSearchAsync(SuggestQuery query);
    }
}

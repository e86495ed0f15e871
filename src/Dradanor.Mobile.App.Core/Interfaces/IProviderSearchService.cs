/*
 * Covers provider search. Async calls fetch the provider networks, the faceted search results for
 * a search model, and suggestions for a search string. Synchronous members store, read and clear
 * the current network, the saved doctors and the saved urgent-care results. Further members manage
 * a flag for prompting the user about saved doctors.
 */
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IProviderSearchService
    {
        Task<ICollection<ProviderNetworkModel>> GetProviderNetworksAsync();

        /// <summary>
        /// Gets Provider Search results given the search parameters.
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        Task<FacetedResult> GetProviderSearchResults(ProviderSearchModel searchParameters); 

        Task<IEnumerable<SuggestionResultItem>> SuggestedSearchAsync(string search);

        //CurrentNetwork
        void StoreCurrentNetwork(ProviderNetworkModel currentPlan);
        ProviderNetworkModel GetCurrentNetwork();
        void ClearCurrentNetwork();
        void ClearNetwork();

        void ClearSpecialties();
        /// <summary>
        /// Urgent-care results use the same SavedDoctorsModel type as saved doctors, but they are
        /// stored and read through their own pair of methods.
        /// </summary>
        SavedDoctorsModel GetSavedUrgentCareResults();
        void StoreSavedUrgentCareResults(SavedDoctorsModel savedProviders);
        void StoreSavedDoctors(SavedDoctorsModel savedDoctors);
        SavedDoctorsModel GetSavedDoctors();
        void ClearSavedDoctors();
        bool PromptUserForSavedDoctors();
        void SetPromptUserForSavedDoctors(bool toggle);
        void ClearPromptUserForSavedDoctors();
    }
}

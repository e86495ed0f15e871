/*
 * Handles provider search. Network lists, suggestions and paged searches go to the public
 * business-service proxy. The current network, saved doctors, saved urgent-care results and a
 * saved-doctors prompt flag live in local storage under fixed names. The network list is read from
 * the local cache first and falls back to the proxy. Store methods for saved results treat a null
 * or invalid model as a request to remove the stored copy.
 */
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Proxies;
using Dradanor.Mobile.App.Core.Mappers;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.Services.Provider;

public class ProviderSearchService : BaseDataService, IProviderSearchService
{
    private readonly IPortalsPublicBusinessServiceProxy _publicProxy;
    private readonly IMapper<PagedSearchQuery, ProviderSearchModel> _pagedSearchQueryMapper;


    /// <summary>
    /// Storage name for the cached network list, read and written by GetProviderNetworksAsync and
    /// removed by ClearNetwork.
    /// </summary>
    public override string Filename => "ProviderNetworks";
    /// <summary>
    /// Only ClearSpecialties uses this name here.
    /// </summary>
    public string SpecialtyFileName => "ProviderSpecialties";


    public ProviderSearchService(IPortalsPublicBusinessServiceProxy publicProxy, ILocalDataService localDataService, IHttpClientService httpClientService, IMapper<PagedSearchQuery, ProviderSearchModel> pagedSearchQueryMapper) : base(httpClientService, localDataService)
    {
        _publicProxy = publicProxy;
        _pagedSearchQueryMapper = pagedSearchQueryMapper;
    }

    public async Task<ICollection<ProviderNetworkModel>> GetProviderNetworksAsync()
    {
        var cachedNetworks = _localDataService.GetCollectionData<ICollection<ProviderNetworkModel>>(Filename, false);
        if (cachedNetworks == null)
            cachedNetworks = await _publicProxy.AllProviderNetworksAsync();

        // The list is written back on every call, so a cache hit rewrites the same data and a
        // proxy result becomes the new cache.
        _localDataService.WriteData(Filename, cachedNetworks);
        return cachedNetworks;
    }

    public async Task<IEnumerable<SuggestionResultItem>> SuggestedSearchAsync(string search)
    {
        var request = new SuggestQuery { Query = search };
        return await _publicProxy.SuggestedSearchAsync(request);
    }

    public async Task<FacetedResult> GetProviderSearchResults(ProviderSearchModel searchParameters)
    {
        // The injected mapper turns the search model into a paged query before the proxy call.
        return await _publicProxy.SearchAsync(_pagedSearchQueryMapper.Map(searchParameters));
    }

    public void StoreCurrentNetwork(ProviderNetworkModel currentPlan)
    {
        _localDataService.WriteData(ProviderNetworkModel.FileName, currentPlan);
    }

    public ProviderNetworkModel GetCurrentNetwork()
    {
        return _localDataService.GetData<ProviderNetworkModel>(ProviderNetworkModel.FileName, true);
    }

    public void ClearCurrentNetwork()
    {
        _localDataService.ClearData(PlanModel.FileName);
    }

    public void ClearNetwork()
    {
        _localDataService.ClearData(Filename);
    }

    public void ClearSpecialties()
    {
        _localDataService.ClearData(SpecialtyFileName);
    }


    public bool PromptUserForSavedDoctors()
    {
        // Stored as a boolean preference; ClearPromptUserForSavedDoctors removes it entirely.
        return _localDataService.GetBoolData(SavedDoctorsModel.PreferenceName);
    }

    public void SetPromptUserForSavedDoctors(bool toggle)
    {
        _localDataService.WriteBoolData(SavedDoctorsModel.PreferenceName, toggle);
    }

    public void ClearPromptUserForSavedDoctors()
    {
        _localDataService.ClearData(SavedDoctorsModel.PreferenceName);
    }

    public void StoreSavedUrgentCareResults(SavedDoctorsModel savedProviders)
    {
        // `is not { }` is a null test; null or invalid input deletes any stored urgent-care
        // results instead of writing.
        if (savedProviders is not { } || !savedProviders.IsValid())
        {
            _localDataService.ClearData(SavedDoctorsModel.UrgentCareFileName);
            return;
        }

        _localDataService.WriteData(SavedDoctorsModel.UrgentCareFileName, savedProviders);
    }

    public SavedDoctorsModel GetSavedUrgentCareResults()
    {
        return _localDataService.GetData<SavedDoctorsModel>(SavedDoctorsModel.UrgentCareFileName, true);
    }

    public void StoreSavedDoctors(SavedDoctorsModel savedDoctors)
    {
        // Same rule as urgent-care results: null or invalid input deletes the saved-doctors entry
        // through ClearSavedDoctors.
        if (savedDoctors == null || !savedDoctors.IsValid())
        {
            ClearSavedDoctors();
            return;
        }

        _localDataService.WriteData(SavedDoctorsModel.FileName, savedDoctors);
    }

    public SavedDoctorsModel GetSavedDoctors()
    {
        return _localDataService.GetData<SavedDoctorsModel>(SavedDoctorsModel.FileName, true);
    }

    public void ClearSavedDoctors()
    {
        _localDataService.ClearData(SavedDoctorsModel.FileName);
    }
}

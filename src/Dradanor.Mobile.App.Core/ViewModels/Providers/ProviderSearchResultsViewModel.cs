/*
 * Runs a paged provider search results screen. Prepare stores the search parameters and
 * pre-selects a tier 1 facet when that tier flag is set. Update calls the search service, replaces
 * SearchResults, rebuilds the facet list and marks saved doctors. Refine, LoadMore, LoadPrevious,
 * sort changes and facet picks each adjust SearchParameters (page, sort, facets) and then call
 * Update again. FirstRun and IsLoadingResults are shared flags: FirstRun turns on the busy
 * indicator for the next load, and IsLoadingResults blocks paging and sort changes while a request
 * is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.Providers;

public class ProviderSearchResultsViewModel : BaseViewModel, IMvxViewModel<ProviderSearchModel>
{
    private readonly IProviderSearchService _searchService;
    public SavedProviderViewModel SavedProviderViewModel { get; set; }
    private bool _isLoadingResults;
    /// <summary>
    /// Fixed page size used only to compute CurrentInView. For example, page 3 gives the range 100
    /// to 150.
    /// </summary>
    private int _itemsPerPage
    {
        get => 50;
    }
    private SavedDoctorsModel _savedDoctors;

    /// <summary>
    /// Zero-based record range of the current page. It stays null until a search returns results,
    /// and it is not reset when a search fails.
    /// </summary>
    public Range? CurrentInView { get; private set; }

    public bool IsLoadingResults
    {
        get => _isLoadingResults;
        set
        {
            _isLoadingResults = value;
            RaisePropertyChanged(() => IsLoadingResults);
        }
    }

    private MvxCommand<ProviderModel> _itemSelectedCommand;
    private MvxCommand<FacetModel> _facetSelectedCommand;
    private MvxCommand<FacetResult> _facetResultSelectedCommand;
    /// <summary>
    /// Stays true until a successful Update. Refine and a sort change set it again so the next load
    /// shows the busy indicator. While it is true, the SortExpression setter does not start its own
    /// reload.
    /// </summary>
    public bool FirstRun = true;
    public readonly int SkipPagesCount = 5;
    public int StartPagesCount = 1;
    private List<SearchSortModel> _sortExpressions;
    private SearchSortModel _sortExpression;
    private FacetedResult _searchResults;
    private FacetModel _currentFacet;
    private ObservableCollection<FacetResult> _currentFacetResults;
    private ObservableCollection<FacetModel> _currentFacets;
    private bool _hasSavedDoctors;

    public ProviderSearchResultsViewModel(IProviderSearchService searchService,
        IAggregateService aggregateService, AppSession appSession,
        IMvxNavigationService navigationService, IWebAuth webAuth)
        : base(aggregateService, appSession, navigationService, webAuth)
    {
        _searchService = searchService;
        // Holds the saved-doctors state. SaveDoctor and GetSavedDoctors delegate to it and copy
        // its SavedDoctors list back.
        SavedProviderViewModel = Mvx.IoCProvider.IoCConstruct<SavedProviderViewModel>();
        SortExpressions = new List<SearchSortModel>
        {
            new SearchSortModel { Title = "Sort by Distance", Value = "distanceasc" },
            new SearchSortModel { Title = "Sort by Relevancy", Value = "rel" },
            new SearchSortModel { Title = "Sort by Name (A-Z)", Value = "nameasc" },
            new SearchSortModel { Title = "Sort by Name (Z-A)", Value = "namedesc" },
        };
        IsLoadingResults = false;
        // IsLoadingResults is cleared first because the SortExpression setter rejects values while
        // loading. SearchParameters is still null and FirstRun is true here, so this only records
        // relevancy as the default and starts no search.
        SortExpression = SortExpressions.FirstOrDefault(x => x.Value.Equals("rel"));
    }

    /// <summary>
    /// Must run before Update, because Update and the facet helpers dereference SearchParameters
    /// without null checks.
    /// </summary>
    public void Prepare(ProviderSearchModel parameter)
    {
        parameter.Init();
        SearchParameters = parameter;
        CheckNetworkForTier();
    }

    private void CheckNetworkForTier()
    {
        // When the Tier1 flag is set, this seeds CurrentFacets with a selected tier 1 entry so it
        // shows before any results arrive. GetCurrentlySelectedFacets replaces it after the first
        // Update.
        if (SearchParameters.SelectedTiers.HasFlag(Tiers.Tier1))
        {
            SearchParameters.Facets ??= new();
            CurrentFacets = new ObservableCollection<FacetModel>
            {
                new() { Key = "tiers", Values = new List<FacetResult>() {
                    new() { Value = "tier 1", IsSelected = true }
                }}
            };
        }
    }
    
    public SavedDoctorsModel SavedDoctors
    {
        get => _savedDoctors;
        set
        {
            _savedDoctors = value;
            RaisePropertyChanged(() => SavedDoctors);
        }
    }

    public void SaveDoctor(ProviderModel providerModel)
    {
        SavedProviderViewModel.SaveDoctor(providerModel);
        // Re-applies the saved state to the current results so their saved markers match what was
        // just saved.
        SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
        SavedDoctors = SavedProviderViewModel.SavedDoctors;
    }

    public void GetSavedDoctors()
    {
        SavedProviderViewModel.GetSavedDoctors();
        // When called before any search has returned, this only loads the saved list. SavedDoctors
        // is then left unchanged.
        if (SearchResults == null) return;
        SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
        SavedDoctors = SavedProviderViewModel.SavedDoctors;
    }
    
    public async Task Update()
    {
        // The full busy indicator appears only for a first, refined or re-sorted load, or when the
        // current results are missing or invalid. Plain paging shows only IsLoadingResults.
        if(SearchResults == null || !SearchResults.IsValid || FirstRun) IsBusy = true;
        IsLoadingResults = true;
        FacetedResult providerSearchResults = null;
        try
        {
            // A radius of 0 is sent as 25. When SearchParameters is null the comparison is false
            // and nothing is assigned.
            if (SearchParameters?.Radius == 0)
                SearchParameters.Radius = 25;
            providerSearchResults = await _searchService.GetProviderSearchResults(SearchParameters);
        }
        catch (Exception e)
        {
            var attributes = new Dictionary<string, string>
            {
                { LogApplicationObject.CLASS, nameof(ProviderSearchResultsViewModel) },
                { LogApplicationObject.METHOD, nameof(Update) },
                { "SearchParams" , SearchParameters?.SearchQuery ?? "searchParameters is null" },
                { "ProviderSearchResultsCount", providerSearchResults?.NumberofRecords ?? "providerSearchResults is null" },
                { "SearchService", $"_searchServices is set: {_searchService != null}"}
            };
            // Errors are logged and not rethrown. Execution falls through to the null-result
            // branch below.
            Logger.Log(LogType.Error, e, attributes);
        }
        
        // Runs on a service error or a null response. It clears both flags, publishes a failed
        // DataLoadedMessage and substitutes an empty page-0 result so the counts bind as zero.
        // FirstRun is left as it was.
        if (providerSearchResults == null)
        {
            IsBusy = false;
            IsLoadingResults = false;
            Messenger.Publish(new DataLoadedMessage(this, false));
            SearchResults = new FacetedResult() { Result = new ProviderResult() { CurrentPage = 0, TotalRecords = 0, Results = new List<ProviderModel>() }};
            await FilterFacets();
            return;
        }

        // Both branches replace the results the same way. The paging branch, with valid prior
        // results and FirstRun false, also awaits an extra SearchResults change notification.
        if (SearchResults?.IsValid != true || FirstRun)
        {
            SearchResults = providerSearchResults;
            await FilterFacets();
            // PageNum 2 gives the range 50 to 100. CountMessage then shows "Showing 51 to" the
            // smaller of 100 and TotalRecords.
            CurrentInView = new Range((SearchParameters.PageNum - 1) * _itemsPerPage, SearchParameters.PageNum * _itemsPerPage);
        }
        else
        {
            SearchResults = providerSearchResults;
            await FilterFacets();
            CurrentInView = new Range((SearchParameters.PageNum - 1) * _itemsPerPage, SearchParameters.PageNum * _itemsPerPage);
            await RaisePropertyChanged(() => SearchResults);
        }

        // These steps run after FilterFacets, because FilterFacets rebuilds the facet collection.
        // FirstRun is cleared only on this success path.
        SortSpecialties();
        SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
        IsBusy = false;
        IsLoadingResults = false;
        FirstRun = false;
        Messenger.Publish(new DataLoadedMessage(this, true));
        await RaisePropertyChanged(() => IsOutOfArea);
    }

    private async Task FilterFacets()
    {
        // Drops facets with fewer than two values. Then each value's ParentKey is set to its
        // facet's key. SearchResults must already be non-null, because the assignment target is
        // dereferenced before the null-conditional read.
        SearchResults.Facets = new ObservableCollection<FacetModel>(SearchResults?.Facets?.Where(x => x.Values.Count > 1) ?? Enumerable.Empty<FacetModel>());
        foreach (var facet in SearchResults?.Facets ?? Enumerable.Empty<FacetModel>()) await Parallel.ForEachAsync(facet.Values, async (facetResult, token) => await Task.Run(() => facetResult.ParentKey = facet.Key));

        // The synthetic facets are appended after the filter. QBPC has only one value, so adding
        // it earlier would remove it.
        AddQBPC();
        AddRadius();

        // The tier facet is added only when a specific network is chosen. A blank value or "All
        // Networks" skips it.
        if (!string.IsNullOrWhiteSpace(SearchParameters.Network) && !SearchParameters.Network.Equals("All Networks"))
            AddTierRefinement();

        // Recomputes the selected chips from the parameters against the final facet list,
        // synthetic facets included.
        GetCurrentlySelectedFacets();
    }

    public async Task Refine()
    {
        // Restarts at page 1 with the busy indicator, so CurrentInView starts again at record 0.
        FirstRun = true;
        SearchParameters.PageNum = 1;

        await Update();
    }

    /// <summary>
    /// Steps back param pages, stopping at page 1. For example, with param 5, page 3 goes to 1 and
    /// page 8 goes to 3. Returns false without loading when already on page 1 or while loading.
    /// </summary>
    public async Task<bool> LoadPrevious(int param)
    {
        var loaded = false;

        if (!IsLoadingResults)
        {
            var load = false;
            if (SearchParameters.PageNum <= param && SearchParameters.PageNum > 1)
            {
                SearchParameters.PageNum = 1;
                load = true;
            }
            else if (SearchParameters.PageNum > 1)
            {
                SearchParameters.PageNum -= param;
                load = true;
            }

            if (load)
            {
                await Update();
                loaded = true;
            }
        }

        return loaded;
    }

    /// <summary>
    /// Steps forward param pages, capped at PageCount. For example, page 4 with param 5 and
    /// PageCount 7 goes to 7. It needs a prior Update, because SearchResults.Result is
    /// dereferenced. It skips single-page results, the last page and in-flight loads.
    /// </summary>
    public async Task<bool> LoadMore(int param)
    {
        var loaded = false;

        if (
            SearchResults.Result.PageCount > 1 &&
            SearchResults.Result.PageCount != SearchParameters.PageNum &&
            !IsLoadingResults
        )
        {
            if (SearchParameters.PageNum + param <= SearchResults.Result.PageCount)
                SearchParameters.PageNum += param;
            else
                SearchParameters.PageNum = SearchResults.Result.PageCount;
        
            await Update();
            loaded = true;
        }

        return loaded;
    }

    private void GetCurrentlySelectedFacets()
    {
        CurrentFacets = SearchParameters.GetCurrentFacets(SearchResults.Facets);
    }

    /// <summary>
    /// Opens the detail screen, passing the provider model as the navigation parameter.
    /// </summary>
    public void ShowSavedProvider(ProviderModel provider)
    {
        var p = JsonSerializer.Serialize(provider);
        NavigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
    }

    public ICommand ItemSelectedCommand
    {
        get
        {
            // Created on first access and cached, so bindings share one command instance.
            _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<ProviderModel>(ShowProviderDetail);
            return _itemSelectedCommand;
        }
    }
    public void ShowProviderDetail(ProviderModel provider)
    {
        var p = JsonSerializer.Serialize(provider);
        NavigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
    }

    public ICommand FacetSelectedCommand
    {
        get
        {
            return _facetSelectedCommand = _facetSelectedCommand ?? new MvxCommand<FacetModel>(ShowRefinementItems);
        }
    }
    /// <summary>
    /// Copies the facet's values into a fresh collection for the refinement list. It also stores
    /// the facet in CurrentFacet, which FacetResultSelected later reads for the key. A RefineMore
    /// message then goes out with the facet's formatted key.
    /// </summary>
    public void ShowRefinementItems(FacetModel facet)
    {
        var list = new ObservableCollection<FacetResult>();
        foreach (var facetItem in facet.Values)
        {
            list.Add(facetItem);
        }

        CurrentFacet = facet;
        CurrentFacetResults = list;

        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefineMessage(this, RefinementState.RefineMore, facet.FormattedKey, null));
    }

    public ICommand RefinementItemSelectedCommand
    {
        get
        {
            return _facetResultSelectedCommand = _facetResultSelectedCommand ?? new MvxCommand<FacetResult>(async refinement => { await FacetResultSelected(refinement); });
        }
    }
    /// <summary>
    /// Depends on ShowRefinementItems having set CurrentFacet. It marks the value, records it in
    /// the parameters, announces RefineDone and reloads from page 1 through Refine.
    /// </summary>
    private async Task FacetResultSelected(FacetResult result)
    {
        result.IsSelected = true;
        SearchParameters.SetFacet(CurrentFacet.Key, result.Value);
        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefineMessage(this, RefinementState.RefineDone, CurrentFacet.FormattedKey, result.FormattedValue));
        await Refine();
    }

    public List<SearchSortModel> SortExpressions
    {
        get => _sortExpressions;
        set
        {
            _sortExpressions = value;
            RaisePropertyChanged(() => SortExpressions);
        }
    }
    public SearchSortModel SortExpression
    {
        get => _sortExpression;
        set
        {
            // While a load is running, the new value is dropped and a change notification is
            // raised so the picker returns to the current sort. Otherwise the sort is stored and
            // the page reset to 1. Once SearchParameters is set, value must be non-null because
            // its Value is read.
            if (!IsLoadingResults)
            {
                _sortExpression = value;
                RaisePropertyChanged(() => SortExpression);

                if (SearchParameters != null)
                {
                    SearchParameters.SortExpression = _sortExpression.Value;
                    SearchParameters.PageNum = 1;
                }
                
                // Before the first load, or when a full reload is already pending, no extra Update
                // is queued. Otherwise FirstRun is set so the reload shows the busy indicator, and
                // Update is started on the main thread.
                if (FirstRun) return;
                FirstRun = true;
                InvokeOnMainThread(async () => { await Update(); });
            }
            else RaisePropertyChanged(() => SortExpression);
        }
    }

    public ProviderSearchModel SearchParameters { get; set; }
    public FacetedResult SearchResults
    {
        get => _searchResults;
        set
        {
            // PageDisplay and CountMessage depend on the results, so they are notified along with
            // SearchResults.
            _searchResults = value;
            RaisePropertyChanged(() => SearchResults);
            RaisePropertyChanged(() => PageDisplay);
            RaisePropertyChanged(() => CountMessage);
        }
    }

    public FacetModel CurrentFacet
    {
        get => _currentFacet;
        set 
        {
            _currentFacet = value;
            RaisePropertyChanged(() => CurrentFacet);
        }
    }
    public ObservableCollection<FacetResult> CurrentFacetResults
    {
        get => _currentFacetResults;
        set
        {
            _currentFacetResults = value;
            RaisePropertyChanged(() => CurrentFacetResults);
        }
    }
    public ObservableCollection<FacetModel> CurrentFacets
    {
        get => _currentFacets;
        set
        {
            _currentFacets = value;
            RaisePropertyChanged(() => CurrentFacets);
        }
    }

    public bool HasSavedDoctors
    {
        get => _hasSavedDoctors;
        set
        {
            _hasSavedDoctors = value;
            RaisePropertyChanged(() => HasSavedDoctors);
        }
    }

    /// <summary>
    /// Shows page 1 when PageNum is 0. SearchParameters must be non-null.
    /// </summary>
    public string PageDisplay => $"Page {(SearchParameters.PageNum == 0 ? 1 : SearchParameters.PageNum)}";

    /// <summary>
    /// For example, a range of 100 to 150 with TotalRecords 120 gives "Showing 101 to 120 of 120".
    /// It shows all zeros when no range exists yet or the result list is empty.
    /// </summary>
    public string CountMessage
    {
        get
        {
            var startPos = 0;
            var endPos = 0;
            var totalRecords = 0;
            if (CurrentInView.HasValue && SearchResults?.Result?.Results?.Count() > 0)
            {
                startPos = CurrentInView.Value.Start.Value + 1;
                totalRecords = SearchResults.Result.TotalRecords;
                endPos = CurrentInView.Value.End.Value > totalRecords ? totalRecords : CurrentInView.Value.End.Value;
            }

            return $"Showing {startPos} to {endPos} of {totalRecords}";
        }
    }

    /// <summary>
    /// Returns false before results exist. It returns true for an empty result list, or when every
    /// provider's distance is "Unknown Distance".
    /// </summary>
    public bool IsOutOfArea
    {
        get
        {
            if (SearchResults == null || SearchResults.Result.Results == null) return false;
            return SearchResults.Result.Results.Any()
                ? SearchResults.Result.Results.All(pm => pm.DistanceString == "Unknown Distance")
                : true;
        }
    }
    private void SortSpecialties()
    {
        // Orders specialty values by their Value string with the default string comparer. This
        // only happens when there are at least two values.
        var specialties = SearchResults.Facets.FirstOrDefault(x => x.Key.Equals("specialties"));
        if (specialties != null && specialties.Values.Count > 1)
        {
            specialties.Values = specialties.Values.OrderBy(x => x.Value).ToList();
        }

    }
    /// <summary>
    /// Tier values 2, 3 and enhanced are field instances reused by every Update, so an IsSelected
    /// change on them carries into later rebuilds. _tier1 is a new instance on each access, and its
    /// selection follows the current Tier1 flag.
    /// </summary>
    private readonly FacetResult _tier2 = new FacetResult() { Value = "tier 2", IsSelected = false };
    private readonly FacetResult _tier3 = new FacetResult() { Value = "tier 3", IsSelected = false };
    private FacetResult _tier1 => new() { Value = "tier 1", IsSelected = SearchParameters.SelectedTiers.HasFlag(Tiers.Tier1) };

    private readonly FacetResult _enhancedTier = new FacetResult() { Value = "enhanced tier 1", IsSelected = false };

    /// <summary>
    /// Radius options are also shared instances across rebuilds. Five miles starts out selected.
    /// </summary>
    private readonly FacetResult _fiveMiles = new FacetResult() { Value = "5 miles", IsSelected = true };
    private readonly FacetResult _tenMiles = new FacetResult() { Value = "10 miles", IsSelected = false };
    private readonly FacetResult _fifteenMiles = new FacetResult() { Value = "15 miles", IsSelected = false };
    private readonly FacetResult _twentyMiles = new FacetResult() { Value = "20 miles", IsSelected = false };
    private readonly FacetResult _thirtyFiveMiles = new FacetResult() { Value = "35 miles", IsSelected = false };
    private readonly FacetResult _fiftyMiles = new FacetResult() { Value = "50 miles", IsSelected = false };
    private readonly FacetResult _seventyFiveMiles = new FacetResult() { Value = "75 miles", IsSelected = false };
    /// <summary>
    /// Appends the tier facet in the order enhanced tier 1, tier 1, tier 2, tier 3.
    /// </summary>
    private void AddTierRefinement()
    {
        var facetModel = new FacetModel
        {
            Key = "tiers",
            Values = [ _enhancedTier, _tier1, _tier2, _tier3 ]
        };

        SearchResults.Facets.Add(facetModel);
    }
    private void AddQBPC()
    {
        // The single "Yes" value is created fresh on each call, so its selection is not kept
        // between rebuilds.
        var facetModel = new FacetModel
        {
            Key = "qbpc",
            Values = new List<FacetResult>() { new() { Value = "Yes", IsSelected = false } }
        };

        SearchResults.Facets.Add(facetModel);
    }
    private void AddRadius()
    {
        // Lists radii from 5 to 75 miles in ascending order.
        var facetModel = new FacetModel
        {
            Key = "radius",
            Values = [ _fiveMiles, _tenMiles, _fifteenMiles, _twentyMiles, _thirtyFiveMiles, _fiftyMiles, _seventyFiveMiles ]
        };

        SearchResults.Facets.Add(facetModel);
    }
}

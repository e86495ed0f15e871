/*
 * Runs a paged provider search screen. Prepare stores the incoming ProviderSearchModel and, when
 * Tier1 is flagged, seeds a selected "tier 1" facet. Update sends SearchParameters to the search
 * service and replaces SearchResults. It then prunes facets, recomputes CurrentInView, sorts
 * specialties and marks saved doctors, and publishes a DataLoadedMessage carrying a success flag.
 * Paging, sorting and facet selection all change SearchParameters and then await Update. Refine
 * and the sort setter set FirstRun first, so the search runs as a fresh load. Saved-doctor state
 * comes from a SavedProviderViewModel built through the IoC container.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Dradanor.Mobile.App.Core.Messages;
using System.Collections.ObjectModel;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Utils;
using System.Linq;
using System.Text.Json;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;
using System.Collections.Generic;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Dradanor.Mobile.App.Core.Interfaces.Utils;

namespace Dradanor.Mobile.App.Core.ViewModels.Providers
{
    public class ProviderDashboardViewModel : BaseViewModel, IMvxViewModel<ProviderSearchModel>
    {
        readonly IProviderSearchService _searchService;
        public readonly IAppService AppService;

        public readonly int SkipPagesCount = 5;
        public SavedProviderViewModel SavedProviderViewModel { get; set; }
        /// <summary>
        /// Page size used to derive CurrentInView; for example, PageNum 3 gives records 100 up to
        /// 150.
        /// </summary>
        int _itemsPerPage => 50;

        public int StartPagesCount = 1;
        /// <summary>
        /// While true, Update shows the busy indicator, and the sort setter does not start a
        /// search. Update clears it after every response that is not null, including when an
        /// exception is caught.
        /// </summary>
        public bool FirstRun = true;

        public ProviderDashboardViewModel(IProviderSearchService searchService, IAppService appService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth)
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _searchService = searchService;
            AppService = appService;
            SavedProviderViewModel = Mvx.IoCProvider.IoCConstruct<SavedProviderViewModel>();

            SortExpressions =
            [
                new SearchSortModel { Title = "Sort by Distance", Value = "distanceasc" },
                new SearchSortModel { Title = "Sort by Relevancy", Value = "rel" },
                new SearchSortModel { Title = "Sort by Name (A-Z)", Value = "nameasc" },
                new SearchSortModel { Title = "Sort by Name (Z-A)", Value = "namedesc" },
            ];

            // SearchParameters is still null and FirstRun is true here, so the setter only stores
            // the default sort and raises a change. No search starts, and the value is not copied
            // into the parameters that Prepare supplies later.
            SortExpression = SortExpressions.First();
            SavedProviderViewModel.GetSavedDoctors();
        }

        /// <summary>
        /// Zero-based record range of the current page, start inclusive and end exclusive. End can
        /// pass TotalRecords on the last page, and CountMessage clamps it.
        /// </summary>
        public Range? CurrentInView { get; private set; }

        public void Prepare(ProviderSearchModel parameter)
        {
            SearchParameters = parameter;
            CheckNetworkForTier();
        }

        private void CheckNetworkForTier()
        {
            // Sets Facets to an empty list only if it is null. CurrentFacets is then replaced with
            // one preselected tier facet, and GetCurrentlySelectedFacets overwrites it again after
            // the first successful search.
            if (SearchParameters.SelectedTiers.HasFlag(Tiers.Tier1))
            {
                SearchParameters.Facets ??= [];

                CurrentFacets = [
                    new FacetModel
                    {
                        Key = "tiers",
                        Values = [
                            new FacetResult{Value = "tier 1", IsSelected = true}
                        ]
                    }
                ];
            }
        }

        private SavedDoctorsModel _savedDoctors;
        public SavedDoctorsModel SavedDoctors
        {
            get { return _savedDoctors; }
            set { _savedDoctors = value;
                RaisePropertyChanged(() => SavedDoctors);
                }
        }

        public void SaveDoctor(ProviderModel providerModel){
            SavedProviderViewModel.SaveDoctor(providerModel);
            // Re-marks the current results and reassigns SavedDoctors so that bindings see the
            // changed saved state.
            SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
            SavedDoctors = SavedProviderViewModel.SavedDoctors;
        }

        public void GetSavedDoctors(){
            SavedProviderViewModel.GetSavedDoctors();
            // This can run before any search has returned, so results are updated only when they
            // exist.
            if (SearchResults != null){
            SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
            }
            SavedDoctors = SavedProviderViewModel.SavedDoctors;
        }

        //search request
        public async Task Update()
        {
            // Loading a later page over valid results leaves the list visible with no busy
            // indicator. The indicator shows only on the first load, after an invalid result, or
            // after Refine or a sort change.
            if ((SearchResults == null || !SearchResults.IsValid || FirstRun)) IsBusy = true;

            try
            {

                var tmpSearchResults = await _searchService.GetProviderSearchResults(_searchParameters);
            
                // A null response counts as a failed load. FirstRun is left unchanged, so the next
                // attempt still shows the busy indicator.
                if (tmpSearchResults == null)
                {
                    IsBusy = false;
                    IsLoadingResults = false;
                    Messenger.Publish(new DataLoadedMessage(this, false));
                    return;
                }

                if (SearchResults == null || !SearchResults.IsValid || FirstRun)
                {
                    SearchResults = tmpSearchResults;
                    FilterFacets();
                    // Example: PageNum 2 gives Range(50, 100), which CountMessage shows as
                    // "Showing 51 to 100".
                    CurrentInView = new Range((SearchParameters.PageNum - 1) * _itemsPerPage, SearchParameters.PageNum * _itemsPerPage);
                }
                else
                {
                    SearchResults = tmpSearchResults;
                    FilterFacets();
                    CurrentInView = new Range((SearchParameters.PageNum - 1) * _itemsPerPage, SearchParameters.PageNum * _itemsPerPage);
                }
                // Saved-doctor flags are applied last so they land on the final, filtered result
                // set that gets assigned.
                SortSpecialties();
                SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
                IsBusy = false;
                IsLoadingResults = false;

                FirstRun = false;

                Messenger.Publish(new DataLoadedMessage(this, true));
                RaisePropertyChanged(() => IsOutOfArea);

            }
            catch (Exception)
            {
                // Any exception ends in the same state as a finished load and is reported as
                // unsuccessful.
                IsBusy = false;
                IsLoadingResults = false;

                FirstRun = false;

                Messenger.Publish(new DataLoadedMessage(this, false));
                RaisePropertyChanged(() => IsOutOfArea);
            }
        }

        public string PageDisplay
        {
            get
            {
                // A PageNum of 0 is shown as page 1.
                return $"Page {(SearchParameters.PageNum != 0 ? SearchParameters.PageNum : 1)}";
            }
        }

        public string CountMessage
        {

            get
            {
                int from = 0, to = 0, count = 0;
                // With no range or no results, the message reads "Showing 0 to 0 of 0". Example:
                // range 100..150 with TotalRecords 120 gives "Showing 101 to 120 of 120".
                if (CurrentInView != null && SearchResults?.Result?.Results?.Count() > 0)
                {
                    from = CurrentInView.Value.Start.Value + 1;
                    count = SearchResults.Result.TotalRecords;
                    to = CurrentInView.Value.End.Value > count
                        ? count
                        : CurrentInView.Value.End.Value;
                }

                return $"Showing {from} to {to} of {count}";
            }
        }


        private void FilterFacets()
        {
            // Drops every facet that has zero or one value. The tier facet is added afterwards, so
            // this filter does not affect it.
            SearchResults.Facets = new ObservableCollection<FacetModel>(from x in SearchResults.Facets
                                                                        where x.Values.Count > 1
                                                                        select x);

            // Replaces CurrentFacets with the selections recorded in SearchParameters, including
            // any facet seeded by CheckNetworkForTier.
            GetCurrentlySelectedFacets();
            // The synthetic tier facet is added only when a specific network is chosen. A blank
            // network or "All Networks" skips it.
            if(!string.IsNullOrWhiteSpace(_searchParameters.Network) && !_searchParameters.Network.Equals("All Networks")) {
              // Tier Refinement Logic
              AddTierRefinement();
            }
        }

        // user request
        public async Task Refine()
        {
            // FirstRun forces the full-refresh path with the busy indicator, and the page is reset
            // so that refined results start at the beginning.
            FirstRun = true;
            this.SearchParameters.PageNum = 1;
            await Update();
        }

        private void GetCurrentlySelectedFacets()
        {
            CurrentFacets = SearchParameters.GetCurrentFacets(SearchResults.Facets);

        }

        // user request
        public async Task<bool> LoadMore(int param)
        {
            // Requires SearchResults to be loaded, since PageCount is read from it. The call is
            // skipped while IsLoadingResults is true. Example: page 3, step 5 and PageCount 6
            // clamps to page 6.
            var liUpdateRequested = false;
            if (!IsLoadingResults)
            {
                if (SearchParameters.PageNum + param <= SearchResults.Result.PageCount)
                {
                    SearchParameters.PageNum += param;
                }
                else
                {
                    SearchParameters.PageNum = SearchResults.Result.PageCount;
                }

                await Update();
                liUpdateRequested = true;
            }

            return liUpdateRequested;
        }

        // user request
        public async Task<bool> LoadPrevious(int param)
        {
            var liUpdateRequested = false;
            // A step that would reach page 1 or below jumps straight to page 1, and this branch
            // does not check IsLoadingResults. Example: page 3 with step 5 goes to page 1, and
            // page 8 with step 5 goes to page 3. On page 1 nothing happens and the method returns
            // false.
            if (SearchParameters.PageNum <= param && SearchParameters.PageNum > 1)
            {
                SearchParameters.PageNum = 1;
                await Update();
                liUpdateRequested = true;
            }
            else if (!IsLoadingResults && SearchParameters.PageNum > 1)
            {
                SearchParameters.PageNum -= param;
                await Update();
                liUpdateRequested = true;
            }

            return liUpdateRequested;
        }


        public async void ClearAllRefinements()
        {
            // No search runs when there are no parameters or no selected facets to clear.
            if (SearchParameters == null || CurrentFacets == null || CurrentFacets.Count == 0)
                return;

            SearchParameters.ClearAllFacets();
            await Refine();
        }

        private List<SearchSortModel> _sortExpressions;
        public List<SearchSortModel> SortExpressions
        {
            get { return _sortExpressions; }
            set { _sortExpressions = value; RaisePropertyChanged(() => SortExpressions); }
        }

        private SearchSortModel _sortExpression;
        public SearchSortModel SortExpression
        {
            get => _sortExpression;
            set
            {
                // While results are loading, the new value is ignored. Raising the change for the
                // old value makes a bound picker snap back.
                if (!IsLoadingResults)
                {
                    _sortExpression = value;
                    RaisePropertyChanged(() => SortExpression);
                    if (SearchParameters is not null)
                    {
                        SearchParameters.SortExpression = _sortExpression.Value;
                        SearchParameters.PageNum = 1;
                    }
                    // A sort change reruns the search only after the first load has finished. It
                    // runs as a fresh load on the main thread, and the setter does not wait for it
                    // to complete.
                    if (!FirstRun)
                    {
                        FirstRun = true;
                        this.InvokeOnMainThread(async () => await Update());
                    }
                }
                else
                {
                    RaisePropertyChanged(() => SortExpression);
                }
            }
        }

        private bool _isLoadingResults;
        public bool IsLoadingResults
        {
            get { return _isLoadingResults; }
            set { _isLoadingResults = value; RaisePropertyChanged(() => IsLoadingResults); }
        }

        private ProviderSearchModel _searchParameters;
        public ProviderSearchModel SearchParameters
        {
            get { return _searchParameters; }
            set { _searchParameters = value; RaisePropertyChanged(() => SearchParameters); }
        }

        private FacetedResult _searchResults;
        public FacetedResult SearchResults
        {
            get { return _searchResults; }
            set { _searchResults = value; RaisePropertyChanged(() => SearchResults); RaisePropertyChanged(() => PageDisplay); RaisePropertyChanged(() => CountMessage); }
        }

        private FacetModel _currentFacet;
        public FacetModel CurrentFacet
        {
            get { return _currentFacet; }
            set { _currentFacet = value; RaisePropertyChanged(() => CurrentFacet); }
        }

        private ObservableCollection<FacetResult> _currentFacetResults;
        public ObservableCollection<FacetResult> CurrentFacetResults
        {
            get { return _currentFacetResults; }
            set { _currentFacetResults = value; RaisePropertyChanged(() => CurrentFacetResults); }
        }

        private ObservableCollection<FacetModel> _currentFacets;
        public ObservableCollection<FacetModel> CurrentFacets
        {
            get { return _currentFacets; }
            set { _currentFacets = value; RaisePropertyChanged(() => CurrentFacets); }
        }

        /// <summary>
        /// This is false when there are no results or the list is null. It is true when the list is
        /// empty or every provider's distance is "Unknown Distance".
        /// </summary>
        public bool IsOutOfArea => SearchResults == null || SearchResults.Result.Results == null
            ? false
            : SearchResults.Result.Results.Any()
                ? SearchResults.Result.Results.All(pm => pm.DistanceString == "Unknown Distance")
                : true;

        MvxCommand<ProviderModel> _itemSelectedCommand;
        public ICommand ItemSelectedCommand
        {
            get
            {
                _itemSelectedCommand ??= new MvxCommand<ProviderModel>(ShowProviderDetail);
                return _itemSelectedCommand;
            }
        }

        public void ShowProviderDetail(ProviderModel provider)
        {
          var serialized = JsonSerializer.Serialize(provider);
            _ = _navigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
        }

        MvxCommand<FacetModel> _refinementSelectedCommand;
        public ICommand RefinementSelectedCommand
        {
            get
            {
                _refinementSelectedCommand ??= new MvxCommand<FacetModel>(ShowRefinementItems);
                return _refinementSelectedCommand;
            }
        }

        /// <summary>
        /// Copies the facet values into a new collection and records the facet as CurrentFacet. It
        /// then publishes RefineMore with the facet's formatted key.
        /// </summary>
        public void ShowRefinementItems(FacetModel facetModel)
        {
            var facetresults = new ObservableCollection<FacetResult>();
            foreach (var value in facetModel.Values)
            {
                facetresults.Add(value);
            }

            this.CurrentFacet = facetModel;
            this.CurrentFacetResults = facetresults;

            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefineMessage(this, RefinementState.RefineMore, facetModel.FormattedKey));
        }


        MvxCommand<FacetResult> _facetResultSelectedCommand;
        public ICommand FacetResultSelectedCommand
        {
            get
            {
                _facetResultSelectedCommand ??= new MvxCommand<FacetResult>(async (FacetResult item) => await FacetResultSelected(item));
                return _facetResultSelectedCommand;
            }
        }

        /// <summary>
        /// Relies on ShowRefinementItems having set CurrentFacet first, because the key comes from
        /// it. The selection is stored, RefineDone is published, and a search restarts from page 1.
        /// </summary>
        private async Task FacetResultSelected(FacetResult obj)
        {
            SearchParameters.SetFacet(CurrentFacet.Key, obj.Value);

            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefineMessage(this, RefinementState.RefineDone, CurrentFacet.FormattedKey, obj.FormattedValue));

            await Refine();
        }

        private void SortSpecialties()
        {
            // Only the "specialties" facet is reordered, alphabetically by value, and only when it
            // has more than one value.
            var specialties = SearchResults.Facets.FirstOrDefault(x => x.Key.Equals("specialties"));
            if (specialties != null && specialties.Values.Count > 1)
            {
                specialties.Values = specialties.Values.OrderBy(x => x.Value).ToList();
            }
        }

        /// <summary>
        /// Appends a fixed four-value tier facet with "enhanced tier 1" listed first. Only "tier 1"
        /// can show as selected, following the Tier1 flag in SelectedTiers.
        /// </summary>
        private void AddTierRefinement(){
                       var facetTier = new FacetModel()
            {
                Key = "tiers",
                Values = [] 
            };

            var tier1 = new FacetResult{Value = "tier 1", IsSelected = SearchParameters.SelectedTiers.HasFlag(Tiers.Tier1)};
            var tier2 = new FacetResult{Value = "tier 2", IsSelected = false };
            var tier3 = new FacetResult{Value = "tier 3", IsSelected = false };
            var enhancedTier1 = new FacetResult{Value = "enhanced tier 1", IsSelected = false };

            facetTier.Values.Add(enhancedTier1);
            facetTier.Values.Add(tier1);
            facetTier.Values.Add(tier2);
            facetTier.Values.Add(tier3);

            SearchResults.Facets.Add(facetTier);
        }
    }
}

/*
 * Runs a location-based urgent care provider search. Setting a location or a non-null network
 * writes it into the shared search parameters and starts a search on the main thread. Update loads
 * the network list with retries, which picks the member's network through GetCurrentPlan. Search
 * either replaces the results on a first run or appends the next page requested by LoadMore. Each
 * search merges in saved doctors, caches the first ten providers and publishes a DataLoadedMessage
 * with its outcome.
 */
using System;
using System.Collections.Generic;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ViewModels.Providers;

namespace Dradanor.Mobile.App.Core.ViewModels.UrgentCare
{
    public class UrgentCareViewModel : BaseViewModel
    {
        readonly IProviderSearchService _searchService;

        public SavedProviderViewModel SavedProviderViewModel { get; set; }
        /// <summary>
        /// Counts network load attempts across calls to Update; it is only incremented, so the
        /// limit applies over the view model's lifetime, not per call.
        /// </summary>
        private int _reloadNetworksCount;
        private const int ReloadAttempts = 2;

        public UrgentCareViewModel(IProviderSearchService searchService, IAggregateService aggregateService, AppSession appSession, IMvxNavigationService navigationService, IWebAuth webAuth) 
            : base(aggregateService, appSession, navigationService, webAuth)
        {
            _searchService = searchService.ThrowIfNull(nameof(searchService));
            // Built through the IoC container so its own dependencies are injected; it holds the
            // saved doctors that are merged into the results.
            SavedProviderViewModel = Mvx.IoCProvider.IoCConstruct<ViewModels.Providers.SavedProviderViewModel>();

            // Searches start with the query "Urgent" within a radius of 50; the coordinates and
            // the network are filled in later by the Location and ProviderNetwork setters.
            SearchParameters = new ProviderSearchModel
            {
                SearchQuery = "Urgent",
                Radius = 50,                                               
            };

            IsLoadingResults = false;
        }

        /// <summary>
        /// Set by the ProviderNetwork setter so the next Search runs Init on the parameters and
        /// replaces the results rather than appending; cleared after each search.
        /// </summary>
        public bool IsFirstRun { get; set; }

        private bool _isLoadingResults;

        public bool IsLoadingResults
        {
            get { return _isLoadingResults; }
            set
            {
                _isLoadingResults = value; 
                RaisePropertyChanged(()=>IsLoadingResults);
            }
        }

        public override string Title => "Urgent Care";

        private LocationModel _location;

        public LocationModel Location
        {
            get { return _location; }
            set
            {
                _location = value;

                // A null location is stored but raises no change and starts no search, and the
                // previous coordinates stay in the parameters.
                if (value == null) return;
                SearchParameters.Latitude = value.Lat;
                SearchParameters.Longitude = value.Lon;
                RaisePropertyChanged(() => Location);

                InvokeOnMainThread(async () => await Search());
            }
        }

        ProviderSearchModel _searchParameters;

        public ProviderSearchModel SearchParameters
        {
            get { return _searchParameters; }
            set
            {
                _searchParameters = value;

            }
        }

        List<ProviderNetworkModel> _providerNetworks;

        public List<ProviderNetworkModel> ProviderNetworks
        {
            get { return _providerNetworks; }
            set
            {
                _providerNetworks = value;
                // Assigning a network list can therefore itself set ProviderNetwork and start a
                // search.
                GetCurrentPlan();
                RaisePropertyChanged(() => ProviderNetworks);
            }
        }

        ProviderNetworkModel _providerNetwork;

        public string Plan => ProviderNetwork?.Name;

        public ProviderNetworkModel ProviderNetwork
        {
            get { return _providerNetwork; }
            set
            {
                _providerNetwork = value;

                // As with Location, a null network is stored without notifying or searching; a
                // non-null one also resets the tiers to Tiers.OneTwoThree and is stored as the
                // current network.
                if (value == null) return;
                _searchParameters.Network = value.Name;
                _searchParameters.SelectedTiers = Tiers.OneTwoThree;
                RaisePropertyChanged(() => ProviderNetwork);

                RaisePropertyChanged(() => SearchParameters);

                _searchService.StoreCurrentNetwork(value);

                IsFirstRun = true;

                InvokeOnMainThread(async () => await Search());
            }
        }

        FacetedResult _searchResults;

        public FacetedResult SearchResults
        {
            get { return _searchResults; }
            set
            {
                _searchResults = value;
                RaisePropertyChanged(() => SearchResults);
                // Every assignment, including the merged results written back by SaveDoctor and
                // GetSavedDoctors, refreshes the cached urgent care results.
                CacheSearchResults();
            }
        }

        string _resultsMessage;
        public string ResultsMessage
        {
            get { return _resultsMessage; }
            set
            {
                _resultsMessage = value;
                RaisePropertyChanged(()=>ResultsMessage);
            }
        }


        SavedDoctorsModel _savedDoctors;
        public SavedDoctorsModel SavedDoctors
        {
            get => _savedDoctors;
            set
            {
                _savedDoctors = value;
                RaisePropertyChanged(() => SavedDoctors);
            }
        }

        public void CacheSearchResults()
        {
            // Null or empty results cache nothing, so the earlier cache stays; otherwise at most
            // the first ten providers are stored, e.g. 3 of 3 or 10 of 25.
            if (SearchResults == null || !SearchResults.Result.Results.Any()) return;

            var first10Search = SearchResults.Result.Results.Take(10);

            var providerModels = new SavedDoctorsModel { SavedProviders = new List<ProviderModel>(first10Search) };

            _searchService.StoreSavedUrgentCareResults(providerModels);
        }

        public void SaveDoctor(ProviderModel providerModel)
        {
            SavedProviderViewModel.SaveDoctor(providerModel);
            // Re-marks the current results against the updated saved list; assigning them raises
            // the change and caches them again.
            SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
            SavedDoctors = SavedProviderViewModel.SavedDoctors;
        }

        public void GetSavedDoctors()
        {
            SavedProviderViewModel.GetSavedDoctors();

            if (SearchResults == null) return;
            SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);
            SavedDoctors = SavedProviderViewModel.SavedDoctors;
        }

        public void GetCurrentPlan()
        {
            if (AppSession.LoggedIn && AppSession.MemberSummary != null && ProviderNetworks != null &&
                ProviderNetworks.Any())
            {
                // Picks the first network whose prefix list has an entry containing the member's
                // contract prefix, or null when none matches; when logged out or without networks,
                // the stored current network is used instead.
                ProviderNetwork = ProviderNetworks.FirstOrDefault(
                    t =>
                        t.PrefixList.Any(x => x.Contains(AppSession.MemberSummary.ContractPrefix)));
            }
            else
            {
                ProviderNetwork = _searchService.GetCurrentNetwork();
            }
        }

        public async Task Update()
        {
            IsBusy = true;

            // On the first call: attempt 1 fails or returns null and the loop continues. Attempt 2
            // also fails, and with no list loaded yet, an empty list is set and IsBusy cleared,
            // which ends the loop. A success on any attempt returns at once.
            while (IsBusy && _reloadNetworksCount <= ReloadAttempts)
            {
                _reloadNetworksCount++;

                try
                {
                    var networks = await _searchService.GetProviderNetworksAsync();

                    if (networks == null)
                    {
                        if (_reloadNetworksCount == ReloadAttempts && ProviderNetworks == null)
                        {
                            ProviderNetworks = new List<ProviderNetworkModel>();
                            IsBusy = false;
                        }

                        continue;
                    }

                    IsBusy = false;
                    // Assigning the list runs GetCurrentPlan before the placeholder is inserted,
                    // so the placeholder is added to that same list afterwards without a change
                    // notification.
                    ProviderNetworks = networks.ToList();

                    ProviderNetworks.Insert(0, new ProviderNetworkModel { Category = ProviderNetworkCategory.None, Name = "Select a Network" , Prefix = null, ShortName = string.Empty});

                    if (AppSession.LoggedIn && AppSession.MemberSummary != null && ProviderNetworks != null && ProviderNetworks.Any())
                    {
                        // The member's network is matched again now that the placeholder sits at
                        // index 0; when logged out, the choice made by GetCurrentPlan during the
                        // assignment stays.
                        ProviderNetwork = ProviderNetworks.FirstOrDefault(t => t.PrefixList.Any(x => x.Contains(AppSession.MemberSummary.ContractPrefix)));
                    }

                    return;

                }
                catch (Exception)
                {
                    if (_reloadNetworksCount == ReloadAttempts && ProviderNetworks == null)
                    {
                        ProviderNetworks = new List<ProviderNetworkModel>();
                        IsBusy = false;
                    }

                    continue;
                }
            }

            IsBusy = false;
        }

        public async Task Search()
        {
            // A search needs both a location and a network with a name, and at most one runs at a
            // time.
            if (Location == null || ProviderNetwork == null || string.IsNullOrEmpty(ProviderNetwork.Name) || IsLoadingResults)
                return;

            IsLoadingResults = true;

            // The busy indicator is shown only when results will be replaced; appending a further
            // page relies on IsLoadingResults alone.
            if (SearchResults == null || !SearchResults.IsValid || IsFirstRun)
            {
                IsBusy = true;
            }

            if (IsFirstRun)
            {
                SearchParameters.Init();
            }

            //Store the current network for quick retrieval next time
            _searchService.StoreCurrentNetwork(ProviderNetwork);

            try
            {
                var results = await _searchService.GetProviderSearchResults(_searchParameters);

                // A null response ends the search as a failure but keeps the previous results on
                // screen.
                if (results == null)
                {
                    IsBusy = false;
                    IsLoadingResults = false;
                    Messenger.Publish(new DataLoadedMessage(this, false));
                    return;
                }

                if (SearchResults == null || !SearchResults.IsValid || IsFirstRun)
                {
                    SearchResults = results;
                }
                else
                {
                    // Appends the new page after the existing providers: 20 shown plus 20 fetched
                    // gives a 40-entry array, with the new ones starting at index 20.
                    var combinedProviders = new ProviderModel[SearchResults.Result.Results.Count() + results.Result.Results.Count()];
                    System.Array.Copy(SearchResults.Result.Results.ToArray(), combinedProviders, SearchResults.Result.Results.Count());
                    System.Array.Copy(results.Result.Results.ToArray(), 0, combinedProviders, SearchResults.Result.Results.Count(), results.Result.Results.Count());

                    // The results object is changed in place, so its setter does not run and
                    // nothing is cached until the merge below assigns it.
                    SearchResults.Result.Results = combinedProviders;

                    RaisePropertyChanged(() => SearchResults);

                }

                SearchResults = SavedProviderViewModel.UpdateResultsWithSavedDoctors(SearchResults);

                ResultsMessage = SearchResults.Result.Results.Any() ? "" :
                    "There are no results. Please use the filter to select a different plan and try again.";
         
                IsBusy = false;
                IsFirstRun = false;
                IsLoadingResults = false;
                RaisePropertyChanged(()=>IsOutOfArea);
                Messenger.Publish(new DataLoadedMessage(this, true));
            }
            catch (Exception)
            {
                // Any exception ends the search as a failure and keeps the current results; the
                // flags are cleared so the next Search can run.
                IsBusy = false;
                IsFirstRun = false;
                IsLoadingResults = false;
                Messenger.Publish(new DataLoadedMessage(this, false));
            }
        }

        public async Task LoadMore()
        {
            // The page number goes up before searching; Search then appends that page, unless
            // IsFirstRun is set, in which case Init runs on the parameters and the results are
            // replaced.
            SearchParameters.PageNum += 1;

            await Search();
        }

        MvxCommand<ProviderModel> _itemSelectedCommand;

        public ICommand ItemSelectedCommand
        {
            get
            {
                _itemSelectedCommand = _itemSelectedCommand ?? new MvxCommand<ProviderModel>(ShowProviderDetail);

                return _itemSelectedCommand;
            }
        }

        public void ShowProviderDetail(ProviderModel provider)
        {
            var providerText = JsonSerializer.Serialize(provider);

            NavigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
        }

        public bool IsOutOfArea
        {
            get
            {
                // No results object means false; an empty list, or one where every provider's
                // distance string is "Unknown Distance", means true.
                if (SearchResults == null || SearchResults.Result.Results == null)
                    return false;

                return !SearchResults.Result.Results.Any() || SearchResults.Result.Results.All(pm => pm.DistanceString == "Unknown Distance");
            }
        }

    }
}

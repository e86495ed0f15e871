/*
 * Drives a provider search screen: the user picks a provider network, enters a search query and
 * either types a location, which is geocoded after a timer fires, or relies on a device location.
 * Every input setter copies its value into the shared SearchParameters model, which validation
 * reads and navigation passes on. Networks load through Update with limited retries, and the
 * ProviderNetworks setter ends the busy state. ViewCreated must run before searching or saving a
 * location, because it creates the default network and loads SavedLocationModel. PerformSearch
 * validates, may ask a logged-in member to confirm a plan that does not match theirs, then records
 * the search and navigates.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Location;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System.Windows.Input;

namespace Dradanor.Mobile.App.Core.ViewModels.Providers
{
    /// <summary>
    /// Holds the search form state for binding and turns it into a ProviderSearchModel for the
    /// results or dashboard screen.
    /// </summary>
    public class ProviderSearchViewModel : BaseViewModel
    {
        private readonly IProviderSearchService _searchService;
        private readonly IGeoCodeService _geoCodeService;
        private readonly IRecentSearchService _recentSearchService;
        /// <summary>
        /// Stays true once set, so later Update calls skip the network request.
        /// </summary>
        private bool _networksLoaded;
        /// <summary>
        /// Counts LoadNetworks passes across the view model's lifetime and is never reset, so it is
        /// compared against ReloadAttempts only on the second pass.
        /// </summary>
        private int _reloadNetworksCount;
        public const int ReloadAttempts = 2;
        private ValidationUtility _validate;
        private readonly ITimerService _timer;
        /// <summary>
        /// Storage key under which the whole SavedLocationsModel is written and read back.
        /// </summary>
        private const string SavedLocationKey = "SavedLocationsKey";
        /// <summary>
        /// Display name of the catch-all network; SetSearchTiers compares against it, so renaming
        /// it changes the tiers searched.
        /// </summary>
        private const string DefaultNetwork = "All Networks";
        private readonly ILocalDataService _localPrefService;

        public ProviderSearchViewModel(IProviderSearchService searchService,
                                       IGeoCodeService geoCodeService,
                                       ITimerService timer,
                                       ILocalDataService localPrefService,
                                       IRecentSearchService recentSearchService,
                                       IAggregateService aggregateService,
                                       AppSession appSession,
                                       IMvxNavigationService navigationService,
                                       IWebAuth webAuth) :
            base(aggregateService, appSession, navigationService, webAuth)
        {
            _searchService = searchService;
            _geoCodeService = geoCodeService;
            _recentSearchService = recentSearchService;
            _timer = timer;
            // Assigned to the field, not the property, so SearchParameters (not yet created on
            // this line) is not touched and tiers are not computed.
            _providerNetwork = new ProviderNetworkModel { Name = string.Empty };
            SearchParameters = new ProviderSearchModel { Radius = 25 };
            _isLoaded = false;
            _isLoading = false;
            // Resolved from the IoC container rather than injected; every validation property
            // depends on it.
            _validate = Mvx.IoCProvider.Resolve<ValidationUtility>();
            _localPrefService = localPrefService;
        }

        public SavedLocationsModel SavedLocationModel { get; set; }

        /// <summary>
        /// Selects the default network through the property setter, which fills
        /// SearchParameters.Network and sets the tiers, then loads saved locations.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();
            ProviderNetwork = CreateDefaultNetwork();
            GetSavedLocations();
        }

        /// <summary>
        /// Persists by clearing the key and writing the entire updated model, not just the removed
        /// entry.
        /// </summary>
        public void RemoveSavedLocation(string location)
        {
            SavedLocationModel.SavedLocations.Remove(location);
            _localPrefService.ClearData(SavedLocationKey);
            _localPrefService.WriteData(SavedLocationKey, SavedLocationModel);
        }

        public void GetSavedLocations()
        {
            // A null result from storage is replaced with an empty model, so later calls can add
            // to it without a null check.
            SavedLocationModel = _localPrefService.GetData<SavedLocationsModel>(SavedLocationKey, true);

            if (SavedLocationModel is null)
                SavedLocationModel = new SavedLocationsModel();
        }

        /// <summary>
        /// Adds an entry only for a non-blank query with a valid location, but rewrites storage on
        /// every call even when nothing was added.
        /// </summary>
        public void SaveCurrentSearchLocation()
        {
            if (IsLocationValid && !string.IsNullOrWhiteSpace(LocationQuery))
                SavedLocationModel.Add(LocationQuery!, SearchLocation!);

            _localPrefService.ClearData(SavedLocationKey);
            _localPrefService.WriteData(SavedLocationKey, SavedLocationModel);
        }

        /// <summary>
        /// IsBusy is cleared later by IsDoneLoading once the ProviderNetworks setter runs, not
        /// here.
        /// </summary>
        public async Task Update()
        {
            IsBusy = true;
            await LoadNetworks();
        }

        /// <summary>
        /// Runs as async void from the timer started in the LocationQuery setter, so errors must be
        /// caught here; they are logged with the query rather than rethrown.
        /// </summary>
        public async void GeoCodeSearchAddress()
        {
            if (!string.IsNullOrEmpty(LocationQuery))
            {
                IsLoading = true;
                try
                {
                    GeoCodeResultModel result = await _geoCodeService.GetAddress(LocationQuery!);

                    if (result != null)
                    {
                        // Returns with no location set when there are no results or the first one
                        // lacks geometry; the finally block still clears IsLoading.
                        if (!result.Results.Any() || result.Results.First().Geometry == null)
                            return;

                        GeoCodeGeometryModel geo = result.Results.First().Geometry;
                        // Setting SearchLocation copies the latitude and longitude into
                        // SearchParameters because LocationQuery is non-blank here.
                        SearchLocation = new(geo.Location.Lat, geo.Location.Lng);
                        $"Location Query Results - Latitude: {geo.Location.Lat}, Longitude: {geo.Location.Lng}".LogInfo();
                        SaveCurrentSearchLocation();
                    }
                }
                catch (Exception ex)
                {
                    var properties = new Dictionary<string, string>
                    {
                        { LogApplicationObject.CLASS, nameof(ProviderSearchViewModel) },
                        { LogApplicationObject.METHOD, nameof(GeoCodeSearchAddress) },
                        { "LocationQuery", LocationQuery }
                    };

                    Logger.Log(LogType.Error, ex, properties);
                }
                finally
                {
                    IsLoading = false;
                }
            }
        }

        public void DestroyViewModel()
        {
            _timer?.DestroyTimer();
        }

        /// <summary>
        /// Loops until a list is assigned; success and the final failure both set _networksLoaded
        /// before assigning ProviderNetworks, because that setter calls IsDoneLoading, which only
        /// clears IsBusy when the flag is already true.
        /// </summary>
        private async Task LoadNetworks()
        {
            while (!_networksLoaded)
            {
                _reloadNetworksCount++;

                try
                {
                    var networks = await _searchService.GetProviderNetworksAsync();
                    if (networks == null)
                    {
                        // A null response is retried; only on the second pass (count equals
                        // ReloadAttempts) with no list yet does it give up with an empty list.
                        if (_reloadNetworksCount != ReloadAttempts || ProviderNetworks != null)
                            continue;

                        _networksLoaded = true;
                        ProviderNetworks = new();
                    }
                    else
                    {
                        _networksLoaded = true;
                        ProviderNetworks = new(networks);
                        // The currently selected network, the default one after ViewCreated, is
                        // put at index 0 so it appears first and passes the IsPlanValid collection
                        // check.
                        ProviderNetworks.Insert(0, ProviderNetwork);

                        // For a logged-in member, preselects the first network whose prefix
                        // entries contain the member's contract prefix as a substring, for example
                        // an entry "ABC1" matches prefix "ABC"; otherwise the default stays
                        // selected.
                        if (AppSession.LoggedIn && AppSession.MemberSummary is not null)
                            if (ProviderNetworks is not null && ProviderNetworks.Count > 0)
                            {
                                var net = ProviderNetworks?.FirstOrDefault(t => t.PrefixList.Any(x => x.Contains(AppSession.MemberSummary.ContractPrefix)));
                                if (net is not null)
                                    ProviderNetwork = net;
                            }

                        break;
                    }

                }
                catch (Exception)
                {
                    // Exceptions are swallowed; a failure on the second pass with no list yet ends
                    // loading with an empty list, while a first-pass failure loops again.
                    if (_reloadNetworksCount == ReloadAttempts && ProviderNetworks == null)
                    {
                        _networksLoaded = true;
                        ProviderNetworks = new();
                    }
                }
            }
        }

        /// <summary>
        /// Called from the ProviderNetworks setter; it does nothing until _networksLoaded is true.
        /// </summary>
        private void IsDoneLoading()
        {
            if (!_networksLoaded)
                return;

            IsBusy = false;
            IsLoaded = true;
        }

        /// <summary>
        /// PrefixList is not set here, so it depends on ProviderNetworkModel how this network
        /// matches a member's contract prefix.
        /// </summary>
        private ProviderNetworkModel CreateDefaultNetwork()
        {
            return new ProviderNetworkModel
            {
                Category = ProviderNetworkCategory.Pay4Perform,
                Name = DefaultNetwork,
                Prefix = new List<string>(),
                ShortName = string.Empty,
            };
        }

        /// <summary>
        /// The catch-all network and the one other network named here search tiers one and two; any
        /// other network name adds tier three. ProviderNetwork must be non-null when this runs.
        /// </summary>
        private void SetSearchTiers()
        {
            SearchParameters.SelectedTiers = ProviderNetwork.Name.Equals(DefaultNetwork) || ProviderNetwork.Name!.Equals("Precision Blue HMO/POS")
                ? Tiers.OneTwo
                : Tiers.OneTwoThree;
        }

        public void UseMyPlan()
        {
            if (AppSession.LoggedIn && ProviderNetworks != null && ProviderNetworks.Any())
            {
                // With no member summary the prefix is empty, and Contains with an empty string is
                // true, so the first network with any prefix entry is chosen; with no match the
                // current selection is kept.
                var contractPrefix = AppSession.MemberSummary?.ContractPrefix ?? string.Empty;
                ProviderNetwork = ProviderNetworks.FirstOrDefault(t => t.PrefixList.Any(y => y.Contains(contractPrefix))) ?? ProviderNetwork;
            }
        }

        public void UseSelectedPlan()
        {
            // Clearing this flag makes ShouldPromptNetwork return false, so the next PerformSearch
            // navigates instead of prompting again.
            AppSession.PromptUserDifferentPlan = false;
        }

        ICommand _providerSearchCommand;
        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        public ICommand ProviderSearchCommand => _providerSearchCommand ?? (_providerSearchCommand = new MvxAsyncCommand(DoProviderSearch));

        public async Task DoProviderSearch()
        {
            if (IsSearchValid())
                await PerformSearch(true);
        }
        public async Task DoClose()
        {
            await NavigationService.Close(this);
        }

        public async Task PerformSearch(bool showSearchResults)
        {
            // The radius is forced back to 25 and tiers recomputed on every search, whatever
            // earlier code set.
            SearchParameters.Radius = 25;
            SetSearchTiers();
            if (AppSession.LoggedIn)
            {
                // When prompting, the message is published and no navigation or recent-search
                // saving happens; the screen handling the message decides what follows.
                if (ShouldPromptNetwork())
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PromptUserForPlanMessage(this));
                }
                else
                {
                    SaveSearchToRecentSearches();
                    _searchService.StoreCurrentNetwork(ProviderNetwork);

                    if (showSearchResults)
                    {
                        // showSearchResults picks the results list; false goes to the dashboard
                        // with the same parameters.
                        await NavigationService.Navigate<ProviderSearchResultsViewModel, ProviderSearchModel>(SearchParameters);
                    }
                    else
                    {
                        await NavigationService.Navigate<ProviderDashboardViewModel, ProviderSearchModel>(SearchParameters);
                    }
                }
            }
            else
            {
                SaveSearchToRecentSearches();
                _searchService.StoreCurrentNetwork(ProviderNetwork);

                if (showSearchResults)
                {
                    await NavigationService.Navigate<ProviderSearchResultsViewModel, ProviderSearchModel>(SearchParameters);
                }
                else
                {
                    await NavigationService.Navigate<ProviderDashboardViewModel, ProviderSearchModel>(SearchParameters);
                }
            }

            // Runs on every path, including the prompt path, and only after any navigation has
            // completed.
            SaveCurrentSearchLocation();
        }

        private void SaveSearchToRecentSearches()
        {
            _recentSearchService.SaveSearch(SearchParameters);
        }

        /// <summary>
        /// Returns false without a member summary or network; otherwise prompts only when the
        /// selected network's prefixes lack the member's contract prefix and the session still asks
        /// for the prompt.
        /// </summary>
        public bool ShouldPromptNetwork()
        {
            if (AppSession.MemberSummary == null || ProviderNetwork == null)
            {
                return false;
            }
            else
            {
                return !ProviderNetwork.PrefixList.Any(x => x.Contains(AppSession.MemberSummary.ContractPrefix)) &&
                AppSession.PromptUserDifferentPlan;
            }
        }
        /// <summary>
        /// Page number and size are checked first; if either is invalid the error is logged and
        /// false is returned without setting any field error messages.
        /// </summary>
        public bool IsSearchValid()
        {
            bool clickValid = false;
            InvalidOperationException exception = null;
            if (!SearchParameters.IsPageNumValid && !SearchParameters.IsPageSizeValid)
            {
                exception = new InvalidOperationException($"Attempting provider search with an invalid page number and page size.");
            }
            else if (!SearchParameters.IsPageNumValid)
            {
                exception = new InvalidOperationException($"Attempting provider search with an invalid page number.");
            }
            else if (!SearchParameters.IsPageSizeValid)
            {
                exception = new InvalidOperationException($"Attempting provider search with an invalid page size.");
            }

            if (exception != null)
            {
                var properties = new Dictionary<string, string>
                {
                    { LogApplicationObject.CLASS, nameof(ProviderSearchViewModel) },
                    { LogApplicationObject.METHOD, nameof(IsSearchValid) },
                    { $"SearchParam.Query", SearchQuery },
                    { $"SearchParam.PageNum", $"{SearchParameters.PageNum}" },
                    { $"SearchParam.PageSize", $"{SearchParameters.PageSize}" },
                };

                Logger.Log(LogType.Error, exception, properties);
            }
            else if (IsValid() && !IsBehavioral())
            {
                clickValid = true;
            }
            else if (IsBehavioral())
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new AlertMessage(this, "Mental Health Search", "Please call the Behavioral Health phone number on the back of your member ID card to find this type of provider."));
            }
            else
            {
                // Only in this branch are the bound error properties filled, one message per
                // failing check, so the view can highlight those fields.
                IsLocationValid = LocationCheck;
                LocationError = !IsSearchLocationValid.IsValid ? IsSearchLocationValid.Message : null;
                PlanError = !IsPlanValid.IsValid ? IsPlanValid.Message : null;
                SearchQueryError = !IsSearchQueryValid.IsValid ? IsSearchQueryValid.Message : null;

                "Please fix highlighted fields to continue search.".LogAlert();
            }

            return clickValid;
        }

        public bool IsBehavioral()
        {
            return false;
        }

        /// <summary>
        /// Evaluates all three validation properties, each of which builds a fresh
        /// ValidationResults from the current state.
        /// </summary>
        public bool IsValid()
        {
            return IsPlanValid.IsValid && IsSearchLocationValid.IsValid && IsSearchQueryValid.IsValid;
        }

        /// <summary>
        /// Unlike the contract-prefix matching elsewhere, this uses exact, case-insensitive
        /// equality, so "abc" matches "ABC" but "ABC1" does not; a match also becomes the selected
        /// network.
        /// </summary>
        public bool FindPrefix(string prefix)
        {
            if (ProviderNetworks == null || string.IsNullOrEmpty(prefix))
                return false;

            var network = ProviderNetworks.FirstOrDefault(plan => plan.PrefixList.Any(p => p.Equals(prefix, StringComparison.OrdinalIgnoreCase)));
            if (network != null)
                ProviderNetwork = network;

            return network != null;
        }

        /// <summary>
        /// Both checks are needed: a network name must be present in SearchParameters, and the
        /// selected network object must also be one of the loaded ProviderNetworks.
        /// </summary>
        public ValidationResults IsPlanValid
        {
            get
            {
                if (!_validate.IsStringEmpty(SearchParameters.Network))
                {
                    if (_validate.IsItemInCollection(ProviderNetwork, ProviderNetworks))
                    {
                        return new ValidationResults(true);
                    }
                    else
                    {
                        return new ValidationResults(false, "Invalid network is selected.");
                    }
                }
                else
                {
                    return new ValidationResults(false, "Please select a network.");
                }
            }
        }

        string _planError;
        public string? PlanError
        {
            get => _planError;
            set
            {
                _planError = value;
                RaisePropertyChanged(() => PlanError);
            }
        }

        public ValidationResults IsSearchLocationValid
        {
            get
            {
                ValidationResults searchLocationResult = new ValidationResults(true);
                // A typed query requires a geocoded SearchLocation; without a query only a missing
                // device Location fails, and a blank query with a device Location is accepted here
                // even when it is not valid.
                if (!_validate.IsStringEmpty(LocationQuery)) // if txtField is not null/empty
                {
                    if (SearchLocation != null && SearchLocation.IsValid())
                    {
                        searchLocationResult = new ValidationResults(true);
                    }
                    else
                    {
                        searchLocationResult = new ValidationResults(false, "Please enter a valid location.");
                    }
                }
                else if (Location is null)
                {
                    searchLocationResult = new ValidationResults(false, "Current Location is not available. Please enter a valid location.");
                }

                return searchLocationResult;
            }
        }

        bool _isLocationValid;
        public bool IsLocationValid
        {
            get => _isLocationValid;
            set
            {
                _isLocationValid = value;
                RaisePropertyChanged(() => IsLocationValid);
            }
        }

        string _locationError;
        public string? LocationError
        {
            get => _locationError;
            set
            {
                _locationError = value;
                RaisePropertyChanged(() => LocationError);
            }
        }

        public ValidationResults IsSearchQueryValid
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(SearchParameters.SearchQuery))
                {
                    return new ValidationResults(true);
                }
                else
                {
                    return new ValidationResults(false, "Please enter a valid search query.");
                }
            }
        }

        string _searchQueryError;
        public string? SearchQueryError
        {
            get => _searchQueryError;
            set
            {
                _searchQueryError = value;
                RaisePropertyChanged(() => SearchQueryError);
            }
        }

        LocationModel _location;

        /// <summary>
        /// Device coordinates only go into SearchParameters when no location text is typed; a null
        /// location writes 0 for both coordinates.
        /// </summary>
        public LocationModel Location
        {
            get => _location;
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
                if (string.IsNullOrWhiteSpace(LocationQuery))
                {
                    SearchParameters.Latitude = Location?.Lat ?? 0;
                    SearchParameters.Longitude = Location?.Lon ?? 0;
                    IsLocationValid = LocationCheck;
                    LocationError = null;
                    IsLoading = false;
                }
            }
        }

        string _locationQuery;
        /// <summary>
        /// Any new text discards the device location and the earlier geocode, zeroes the
        /// coordinates and schedules GeoCodeSearchAddress through the timer service.
        /// </summary>
        public string LocationQuery
        {
            get => _locationQuery;
            set
            {
                _locationQuery = value;
                RaisePropertyChanged(() => LocationQuery);
                // The query is already stored, so for non-blank text the Location setter skips its
                // coordinate writes; the next two lines zero them explicitly.
                Location = null;
                SearchParameters.Latitude = 0;
                SearchParameters.Longitude = 0;
                SearchParameters.LocationName = value;
                // Written to the field so the SearchLocation setter does not run and copy
                // coordinates.
                _searchLocation = null;
                IsLoading = true;
                _timer.StartTimer(GeoCodeSearchAddress);
                LocationError = null;
                IsLocationValid = LocationCheck;
            }
        }
        LocationModel _searchLocation;
        /// <summary>
        /// Coordinates are copied into SearchParameters only while location text is present,
        /// matching the geocode path.
        /// </summary>
        public LocationModel SearchLocation
        {
            get => _searchLocation;
            set
            {
                _searchLocation = value;
                RaisePropertyChanged(() => SearchLocation);
                if (!string.IsNullOrWhiteSpace(LocationQuery))
                {
                    SearchParameters.Latitude = _searchLocation.Lat;
                    SearchParameters.Longitude = _searchLocation.Lon;
                    IsLocationValid = LocationCheck;
                    LocationError = null;
                }
            }
        }

        /// <summary>
        /// A blank query depends on the device Location being valid; otherwise the geocoded result
        /// decides through IsSearchLocationValid.
        /// </summary>
        public bool LocationCheck => _validate.IsStringEmpty(LocationQuery) ? Location?.IsValid() ?? false : IsSearchLocationValid.IsValid;

        public ProviderSearchModel SearchParameters { get; set; }

        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        List<ProviderNetworkModel> _providerNetworks;
        /// <summary>
        /// Assigning a list, even an empty one, is what ends the busy state through IsDoneLoading.
        /// </summary>
        public List<ProviderNetworkModel> ProviderNetworks
        {
            get => _providerNetworks;
            set
            {
                _providerNetworks = value;
                RaisePropertyChanged(() => ProviderNetworks);
                IsDoneLoading();
            }
        }

        ProviderNetworkModel? _providerNetwork;
        /// <summary>
        /// Keeps SearchParameters in step: Network and LongNetwork both take the name, tiers are
        /// recomputed and any plan error is cleared.
        /// </summary>
        public ProviderNetworkModel? ProviderNetwork
        {
            get => _providerNetwork;
            set
            {
                _providerNetwork = value;
                SearchParameters.Network = value?.Name;
                SearchParameters.LongNetwork = value?.Name;
                SetSearchTiers();

                RaisePropertyChanged(() => ProviderNetwork);
                RaisePropertyChanged(() => SearchParameters);
                PlanError = null;
            }
        }

        string? _searchQuery;
        /// <summary>
        /// Mirrors the text into SearchParameters.SearchQuery, which IsSearchQueryValid reads, and
        /// clears the query error.
        /// </summary>
        public string? SearchQuery
        {
            get => _searchQuery;
            set
            {
                _searchQuery = value;
                SearchParameters.SearchQuery = _searchQuery;
                SearchQueryError = null;
                RaisePropertyChanged(() => SearchQuery);
                RaisePropertyChanged(() => SearchParameters);
            }
        }
        /// <summary>
        /// Inputs that are blank or shorter than two characters return an empty list without
        /// calling the service; the length check happens before trimming, so " a" is sent as "a".
        /// </summary>
        public async Task<List<SuggestionResultItem>?> PerformSuggestedSearch(string? search)
        {
            var result = string.IsNullOrWhiteSpace(search) || search!.Length < 2
                ? new List<SuggestionResultItem>()
                : await _searchService.SuggestedSearchAsync(search.Trim());

            // A null service result gives a null return rather than an empty list.
            return result?.ToList();
        }
    }
}

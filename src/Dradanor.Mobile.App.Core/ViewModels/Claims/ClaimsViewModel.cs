/*
 * Drives a claims search screen: the user edits filters (dates, claim type, status, member,
 * provider, sort), and a search copies them into the request sent to the claims service, then
 * pages through the results. FilterParameters holds what the UI is editing. SearchParameters is a
 * copy taken at search time, and Update also adds the member selection, paging and result-set id
 * to it. After each successful load, LoadFilterDialog writes the request back into the selections
 * so the filter UI matches what was searched. Members and providers are loaded in Initialize,
 * after the constructor has set defaults. Saved claims are fetched separately and merged into the
 * loaded results through the service.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Member;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.ViewModels.Claims;

/// <summary>
/// View model for the claims list, combining filter state, paged results and saved-claim handling.
/// </summary>
public class ClaimsViewModel : ProtectedViewModel
{
    private readonly IClaimsService _claimsService;
    private readonly IMvxMessenger _messenger;
    private readonly AppConfig _appConfig;
    private bool _isLoadingResults;
    private DateTime _startDate;
    private DateTime _endDate;
    private SavedClaimsModel? _savedClaims;
    private ObservableCollection<ClaimProvider>? _providers;
    private ClaimProvider? _selectedProvider;
    private CompleteMember? _selectedCompleteMember;

    private ClaimStatus? _selectedClaimStatus;
    private ObservableCollection<ClaimStatus> _claimStatuses;

    private ObservableCollection<ClaimType> _claimTypes;
    private ClaimType? _selectedClaimType;

    private ObservableCollection<CompleteMember>? _completeMembers;
    private ObservableCollection<ClaimGroup>? _claimsInView;
    private ClaimsModel? _claims;
    private ClaimsRequestModel _searchParameters;
    private List<SearchSortModel> _sortExpressions;
    private SearchSortModel? _sortExpression;

    private readonly DateTime _defaultStartDate = DateTime.Today.AddYears(-3);
    private readonly DateTime _defaultEndDate = DateTime.Today;

    private bool _filterIsDirty = true;

    public ClaimsViewModel(IClaimsService claimsService,
        IAggregateService aggregateService,
        AppSession appSession,
        IMvxNavigationService navigationService,
        IWebAuth webAuth) :
        base(aggregateService, appSession, navigationService, webAuth)
    {
        _claimsService = claimsService;
        // The messenger and AppConfig come from the MvvmCross IoC container rather than the
        // constructor parameters.
        _messenger = Mvx.IoCProvider!.Resolve<IMvxMessenger>();
        _appConfig = Mvx.IoCProvider!.Resolve<AppConfig>();

        // These lists must exist before SetDefaultParameters, which calls First() on each of them.
        SortExpressions = BuildSearchSortModels();
        ClaimTypes = BuildClaimTypes();
        ClaimStatuses = BuildClaimStatuses();


        // Providers and members are still null here, so defaults are applied to them only when
        // Reset or a later default pass runs after Initialize.
        SetDefaultParameters();
    }

    /// <summary>
    /// Set for the duration of Update; SortExpression and the paging methods refuse to act while it
    /// is true.
    /// </summary>
    public bool IsLoadingResults
    {
        get => _isLoadingResults;
        set
        {
            _isLoadingResults = value;
            RaisePropertyChanged(() => IsLoadingResults);
        }
    }


    /// <summary>
    /// Keeps the range at least one day wide: setting a start on or after the end pushes the end to
    /// start + 1 day. The EndDate setter then sees start &lt; end, so the two setters do not
    /// recurse. At construction _endDate is still DateTime.MinValue, so the first StartDate
    /// assignment briefly sets EndDate to start + 1 before the default end overwrites it.
    /// </summary>
    public DateTime StartDate
    {
        get => _startDate;
        set
        {
            _filterIsDirty = true;
            _startDate = value;
            FilterParameters.BeginningServiceDate = _startDate.GetShortDate();
            RaisePropertyChanged(() => StartDateDisplay);
            RaisePropertyChanged(() => MinimumEndDate);
            if (_startDate.Date >= _endDate.Date)
            {
                EndDate = _startDate.AddDays(1);
            }
        }
    }
    
    /// <summary>
    /// Assigning this re-applies the saved flags to the currently loaded Claims.
    /// </summary>
    public SavedClaimsModel? SavedClaims
    {
        get => _savedClaims;
        set
        {
            _savedClaims = value;
            UpdateClaimsWithSavedClaims();
            RaisePropertyChanged(() => SavedClaims);
        }
    }

    public string StartDateDisplay => StartDate.GetShortDate();

    public DateTime MaxStartDate => EndDate.AddDays(-1);

    /// <summary>
    /// Allows picking one day earlier than the three-year default start.
    /// </summary>
    public DateTime MinimumStartDate => DateTime.Today.AddYears(-3).AddDays(-1);

    /// <summary>
    /// Mirror of StartDate: an end on or before the start pulls the start back to end − 1 day. For
    /// example, start Jan 10 and end set to Jan 5 gives start Jan 4.
    /// </summary>
    public DateTime EndDate
    {
        get => _endDate;
        set
        {
            _filterIsDirty = true;
            _endDate = value;
            FilterParameters.EndingServiceDate = _endDate.GetShortDate();
            RaisePropertyChanged(() => EndDateDisplay);
            RaisePropertyChanged(() => MaxStartDate);
            if (_startDate.Date >= _endDate.Date)
            {
                StartDate = _endDate.AddDays(-1);
            }
        }
    }


    /// <summary>
    /// Compares against the defaults captured when this instance was created, not against today's
    /// date at call time.
    /// </summary>
    public bool AnalyticsSearchUsedDateRange() =>
        StartDate != _defaultStartDate || EndDate != _defaultEndDate;

    /// <summary>
    /// A member filter only counts when the list holds more than one entry (the "All" entry exists)
    /// and the selection is not that "All" entry with id "-1".
    /// </summary>
    public bool AnalyticsSearchUsedMember() =>
        CompleteMembers?.Count > 1 && SelectedCompleteMember?.Id is not "-1";

    /// <summary>
    /// Counts as a provider filter only when more than two providers are listed and the selection
    /// is not the "All" id.
    /// </summary>
    public bool AnalyticsSearchUsedProvider() =>
        Providers?.Count > 2 && SelectedProvider?.Id is not "All";

    public string EndDateDisplay => EndDate.GetShortDate();

    public DateTime MaxEndDate => DateTime.Today.AddDays(1);

    public DateTime MinimumEndDate => StartDate.AddDays(1);

    public ObservableCollection<ClaimProvider>? Providers
    {
        get => _providers;
        set
        {
            _providers = value;
            RaisePropertyChanged(() => Providers);
        }
    }

    public ClaimProvider? SelectedProvider
    {
        get => _selectedProvider;
        set
        {
            _filterIsDirty = true;
            _selectedProvider = value;
            // The "All" provider maps to an empty ProviderId in the request.
            FilterParameters.ProviderId = value.Id is not "All" ? value.Id : string.Empty;
            RaisePropertyChanged(() => SelectedProvider);
        }
    }

    /// <summary>
    /// Unlike the other selections, this is not written into FilterParameters; Update turns it into
    /// SearchParameters.SelectedMembers.
    /// </summary>
    public CompleteMember? SelectedCompleteMember
    {
        get => _selectedCompleteMember;
        set
        {
            _filterIsDirty = true;
            _selectedCompleteMember = value;
            RaisePropertyChanged(() => SelectedCompleteMember);
        }
    }

    public ClaimStatus? SelectedClaimStatus
    {
        get => _selectedClaimStatus;
        set
        {
            _filterIsDirty = true;
            _selectedClaimStatus = value;
            FilterParameters.ClaimStatus = value.Id;

            RaisePropertyChanged(() => SelectedClaimStatus);
        }
    }

    public ObservableCollection<ClaimStatus> ClaimStatuses
    {
        get => _claimStatuses;
        set
        {
            _claimStatuses = value;
            RaisePropertyChanged(() => ClaimStatuses);
        }
    }

    public ObservableCollection<ClaimType> ClaimTypes
    {
        get => _claimTypes;
        set
        {
            _claimTypes = value;
            RaisePropertyChanged(() => ClaimTypes);
        }
    }

    public ClaimType? SelectedClaimType
    {
        get => _selectedClaimType;
        set
        {
            _filterIsDirty = true;
            _selectedClaimType = value;
            FilterParameters.ClaimType = value.Id;
            RaisePropertyChanged(() => SelectedClaimType);
        }
    }

    public ObservableCollection<CompleteMember>? CompleteMembers
    {
        get => _completeMembers;
        set
        {
            _completeMembers = value;
            RaisePropertyChanged(() => CompleteMembers);
        }
    }

    /// <summary>
    /// A page number of 0 is shown as page 1.
    /// </summary>
    public string PageDisplay => $"Page {(SearchParameters.PageNumber != 0 ? SearchParameters.PageNumber : 1)}";
    /// <summary>
    /// Builds a one-based summary from CurrentInView, clamped to the group count. Example: 35
    /// groups on page 2 with range 20..40 gives "Showing 21 to 35 of 35". With no view or no groups
    /// it shows "Showing 0 to 0 of 0".
    /// </summary>
    public string ClaimsInViewMessage
    {
        get
        {
            var viewStart = 0;
            var viewEnd = 0;
            var claimCount = 0;

            if (CurrentInView is not null)
            {
                if (Claims?.ClaimGroups?.Count > 0)
                {
                    viewStart = CurrentInView.Value.Start.Value + 1;
                    claimCount = Claims.ClaimGroups.Count;
                    viewEnd = CurrentInView.Value.End.Value > claimCount
                        ? claimCount
                        : CurrentInView.Value.End.Value;
                }
            }


            return $"Showing {viewStart} to {viewEnd} of {claimCount}";
        }
    }

    /// <summary>
    /// Also raises the message and page texts because both are derived from the current view.
    /// </summary>
    public ObservableCollection<ClaimGroup>? ClaimsInView
    {
        get => _claimsInView;
        set
        {
            _claimsInView = value;
            
            RaisePropertyChanged("ClaimsInView");
            RaisePropertyChanged("ClaimsInViewMessage");
            RaisePropertyChanged("PageDisplay");
        }
    }

    public ClaimsModel Claims
    {
        get => _claims;
        set
        {
            _claims = value;
            RaisePropertyChanged(() => Claims);
        }
    }

    public ClaimsRequestModel SearchParameters
    {
        get => _searchParameters;
        set
        {
            _searchParameters = value;
            RaisePropertyChanged(() => SearchParameters);
        }
    }

    /// <summary>
    /// The working copy edited by the filter setters; it only reaches the service when
    /// SearchClaims, ResetFilters or SetDefaultParameters copies it into SearchParameters.
    /// </summary>
    public ClaimsRequestModel FilterParameters { get; set; }

    public List<SearchSortModel> SortExpressions
    {
        get => _sortExpressions;
        set
        {
            _sortExpressions = value;
            RaisePropertyChanged(() => SortExpressions);
        }
    }

    /// <summary>
    /// While results are loading, the new value is dropped but a change notification is still
    /// raised, so a bound picker snaps back to the current sort. Otherwise the sort column and
    /// direction go into FilterParameters, and after the first successful load a change also starts
    /// a new search.
    /// </summary>
    public SearchSortModel? SortExpression
    {
        get => _sortExpression;
        set
        {
            if (!_isLoadingResults)
            {
                _sortExpression = value;
                
                RaisePropertyChanged(() => SortExpression);
                if (FilterParameters is not null)
                {
                    FilterParameters.SortColumn = SortExpression.Value;
                    FilterParameters.SortOrder = SortExpression.SortDirection.ToString();
                }

                if (!FirstRun)
                {
                    // The search runs as a fire-and-forget call marshalled to the main thread;
                    // exceptions are not awaited by the setter.
                    InvokeOnMainThread(async void () => await SearchClaims());
                }
            }
            else
            {
                RaisePropertyChanged(() => SortExpression);
            }
        }
    }

    public ICommand ItemSelectedCommand => _itemSelectedCommand ??= new MvxCommand<ClaimGroup>(ShowClaimDetail);
    private MvxCommand<ClaimGroup>? _itemSelectedCommand;

    public IMvxAsyncCommand SearchClaimsCommand => 
        _searchClaimsCommand ??= new MvxAsyncCommand(async () => await DoClaimFilter());
    
    private MvxAsyncCommand? _searchClaimsCommand;

    public ICommand ResetCommand => _resetCommand ??= new MvxCommand(() => ResetFilters());
    private MvxCommand? _resetCommand;

    /// <summary>
    /// At most 20 groups per page, fewer when the total claim count is smaller; 0 when nothing is
    /// loaded.
    /// </summary>
    private int _itemsPerPage => Math.Min(Claims?.NumClaims ?? 0, 20);
    /// <summary>
    /// Half-open index range of the groups currently shown, computed from the page number in
    /// Update.
    /// </summary>
    public Range? CurrentInView { get; private set; }

    /// <summary>
    /// Stays true until the first successful Update, which keeps the SortExpression setter from
    /// searching during initial setup.
    /// </summary>
    public bool FirstRun = true;

    public bool ShouldPromptUserForSavedClaims() => _claimsService.PromptUserForSavedClaims();
    public void SetSavedClaimPromptPreference(bool value) => _claimsService.SetPromptUserForSavedClaims(value);

    /// <summary>
    /// Groups with more than one claim open the group page after serializing their claims. A single
    /// claim opens its detail directly. Null or empty groups are ignored.
    /// </summary>
    public void ShowClaimDetail(ClaimGroup? claim)
    {
        if (claim?.Claims?.Any() != true) return;

        if (claim.Claims.Count > 1)
        {
            claim.SerializeClaims();
            NavigationService.Navigate<ClaimGroupViewModel, ClaimGroup>(claim);
        }
        else
        {
            NavigationService.Navigate<ClaimsDetailViewModel, Claim>(claim.Claims.First());
        }
    }

    /// <summary>
    /// Reloading afterwards re-applies the now empty saved set to the current results.
    /// </summary>
    public void ClearAllClaims()
    {
        _claimsService.ClearSavedClaims();
        GetSavedClaims();
    }

    #region Search

    /// <summary>
    /// Resets both request models, then drives every selection through its property setter so
    /// FilterParameters is filled. It snapshots the result into SearchParameters last. Member and
    /// provider defaults apply only once those lists are loaded.
    /// </summary>
    private void SetDefaultParameters()
    {
        _searchParameters = new ClaimsRequestModel();
        FilterParameters = new ClaimsRequestModel();

        StartDate = _defaultStartDate;
        EndDate = _defaultEndDate;
        SortExpression = SortExpressions.First();
        SelectedClaimType = ClaimTypes.First();
        SelectedClaimStatus = ClaimStatuses.First();

        if (CompleteMembers is not null)
        {
            SelectedCompleteMember = CompleteMembers.First();
        }

        if (Providers is not null)
        {
            SelectedProvider = Providers.First();
        }

        SearchParameters = new ClaimsRequestModel(FilterParameters!);
    }

    /// <summary>
    /// Adds an "All" entry with id "-1" at the top only when there are at least two members. Any
    /// failure, such as a missing member list, is logged and leaves CompleteMembers null, which the
    /// default and reset paths check before using it.
    /// </summary>
    private void BuildCompleteMemberLists()
    {
        try
        {
            CompleteMembers = new ObservableCollection<CompleteMember>();
            foreach (var member in AppSession?.MemberSummary?.ActiveMemberList!)
            {
                CompleteMembers.Add(member.ToActiveOnlyConmpleteMember());
            }

            if (CompleteMembers.Count > 1)
            {
                CompleteMembers.Insert(0, new CompleteMember { Name = "All", Id = "-1" });
            }

            SelectedCompleteMember = CompleteMembers.FirstOrDefault();
        }
        catch (Exception ex)
        {
            Logger.Log(LogType.Error, ex);
            CompleteMembers = null;
        }
    }

    /// <summary>
    /// The first entry (newest service date first) is the default sort; Value is sent as the sort
    /// column.
    /// </summary>
    private static List<SearchSortModel> BuildSearchSortModels() =>
        new()
        {
            new SearchSortModel
            {
                Title = "Service Date (recent first)",
                Value = "BeginningServiceDate",
                SortDirection = SearchSortDirection.Descending
            },

            new SearchSortModel
            {
                Title = "Service Date (oldest first)",
                Value = "BeginningServiceDate",
                SortDirection = SearchSortDirection.Ascending
            },

            new SearchSortModel
            {
                Title = "Provider Name (A - Z)", Value = "ProviderName", SortDirection = SearchSortDirection.Ascending
            },

            new SearchSortModel
            {
                Title = "Provider Name (Z - A)", Value = "ProviderName", SortDirection = SearchSortDirection.Descending
            },

            new SearchSortModel { Title = "Status", Value = "ClaimStatus", SortDirection = SearchSortDirection.Ascending }
        };

    /// <summary>
    /// The first entry, "All", is the default status.
    /// </summary>
    private static ObservableCollection<ClaimStatus> BuildClaimStatuses() =>
        new()
        {
            new ClaimStatus { DisplayName = "Show All", Id = "All" },
            new ClaimStatus { DisplayName = "Completed", Id = "Completed" },
            new ClaimStatus { DisplayName = "In Progress", Id = "InProgress" }
        };

    private static ObservableCollection<ClaimType> BuildClaimTypes() =>
        new()
        {
            new ClaimType { DisplayName = "Show All", Id = "All" },
            new ClaimType { DisplayName = "Medical", Id = "Medical" },
            new ClaimType { DisplayName = "Dental", Id = "Dental" }
        };

    private ClaimProviderRequestModel BuildClaimProviderRequestModel() =>
        new();

    /// <summary>
    /// Member code and contract identifier come from the session. A null result or any exception
    /// publishes a failed DataLoadedMessage and leaves Providers as it was.
    /// </summary>
    public async Task LoadProviders(ClaimProviderRequestModel request)
    {
        try
        {
            request.MemberCode = AppSession.ActiveMember.MemberCode;
            request.ContractIdentifier = AppSession.MemberSummary!.ContractIdentifier;

            var claimProvidersModel = await _claimsService.GetClaimProviders(request);
            if (claimProvidersModel is null)
            {
                _messenger.Publish(new DataLoadedMessage(this, false));
                return;
            }

            Providers = new ObservableCollection<ClaimProvider>();
            Providers.AddRange(claimProvidersModel.ClaimProviders);
        }
        catch (Exception)
        {
            _messenger.Publish(new DataLoadedMessage(this, false));
        }
    }

    /// <summary>
    /// Order matters: members and providers need the session state set up by the base
    /// initialization.
    /// </summary>
    public override async Task Initialize()
    {
        await base.Initialize();
        BuildCompleteMemberLists();
        await LoadProviders(BuildClaimProviderRequestModel());
    }

    /// <summary>
    /// Returns immediately if a load is running, the view is busy, or the user is logged out, so
    /// overlapping calls are dropped rather than queued. The finally block always clears the flags
    /// and publishes a DataLoadedMessage whose flag is true only when claims were returned.
    /// </summary>
    public async Task Update()
    {
        if (IsBusy || !AppSession.LoggedIn || IsLoadingResults)
        {
            return;
        }

        IsLoadingResults = true;
        IsBusy = true;
        ClaimsModel? claims = null;
        try
        {
            SearchParameters.MemberCode = AppSession.ActiveMember!.MemberCode;
            SearchParameters.ContractIdentifier = AppSession.MemberSummary!.ContractIdentifier;

            // "All" expands to every member's CimKey except the "All" entry itself.
            if (SelectedCompleteMember!.Name.Equals("All"))
            {
                SearchParameters.SelectedMembers = CompleteMembers!
                    .Where(m => !m.Name.Equals("All"))
                    .Select(m => m.CimKey)
                    .ToList();
            }
            else
            {
                SearchParameters.SelectedMembers = new List<string> { SelectedCompleteMember!.CimKey };
            }

            claims = await _claimsService.GetClaims(SearchParameters);
            if (claims is not null)
            {
                Claims = claims;
                UpdateClaimsWithSavedClaims();
                // Page 1 with 20 per page gives 0..20; page 2 gives 20..40. Take(Range) then
                // selects those indices from ClaimGroups.
                CurrentInView = new Range((SearchParameters.PageNumber - 1) * _itemsPerPage,
                    (SearchParameters.PageNumber) * _itemsPerPage);

                ClaimsInView = new ObservableCollection<ClaimGroup>(Claims.ClaimGroups!.Take(CurrentInView.Value));
                // The result-set id is kept for later page requests; SearchClaims clears it to
                // start a fresh result set.
                SearchParameters.ResultSetId = claims.ResultSetId;

                // Pushes the searched values back into the selections so the filter UI matches the
                // results shown.
                LoadFilterDialog();
                FirstRun = false;
            }
        }
        catch (Exception ex)
        {
            ex.LogError();
            claims = null;
        }
        finally
        {
            IsBusy = false;
            IsLoadingResults = false;
            _messenger.Publish(new DataLoadedMessage(this, claims is not null));
        }
    }

    /// <summary>
    /// Advances only while the current view ends before the total. With 45 claims, page 2 (20..40)
    /// allows page 3, and page 3 (40..60) stops. Returns true when a load was attempted, even if
    /// Update returned early.
    /// </summary>
    public async Task<bool> LoadMore()
    {
        var result = false;
        if (!IsLoadingResults && CurrentInView?.End.Value < Claims.NumClaims)
        {
            SearchParameters.PageNumber += 1;
            await Update();
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Steps back only from page 2 or higher.
    /// </summary>
    public async Task<bool> LoadPrevious()
    {
        var result = false;
        if (!IsLoadingResults && SearchParameters.PageNumber > 1)
        {
            SearchParameters.PageNumber -= 1;
            await Update();
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Skips the search when the filter flag is not set.
    /// </summary>
    private async Task DoClaimFilter()
    {
        if (_filterIsDirty)
        {
            await SearchClaims();
        }
    }

    /// <summary>
    /// Starts a new search from the edited filters, resetting to page 1 with no result-set id.
    /// </summary>
    public async Task SearchClaims()
    {
        //reset results and set parameters,
        SearchParameters = new ClaimsRequestModel(FilterParameters!)
        {
            PageNumber = 1,
            ResultSetId = string.Empty
        };

        await Update();
    }

    /// <summary>
    /// Status and type fall back to null when the request value matches no entry. The member falls
    /// back to the first entry unless exactly one member was searched. The provider falls back to
    /// the first entry. These setters mark the filter as dirty again.
    /// </summary>
    public void LoadFilterDialog()
    {
        SelectedClaimStatus = ClaimStatuses
            .FirstOrDefault(a => a.Id
                .Equals(SearchParameters.ClaimStatus));

        SelectedClaimType = ClaimTypes
            .FirstOrDefault(a => a.Id
                .Equals(SearchParameters.ClaimType));

        if (CompleteMembers is not null)
        {
            SelectedCompleteMember = CompleteMembers.FirstOrDefault(m => SearchParameters.SelectedMembers?.Count == 1 && m.CimKey == SearchParameters.SelectedMembers[0], CompleteMembers.First());
        }

        if (Providers?.Any() == true)
        {
            SelectedProvider = Providers
                .FirstOrDefault(a => a.Id
                        .Equals(SearchParameters.ProviderId),
                    Providers.First());
        }

        // The dates are parsed back from the short-date strings stored in the request; start is
        // set before end so the range adjustment in the setters applies in that order.
        StartDate = Convert.ToDateTime(SearchParameters.BeginningServiceDate);
        EndDate = Convert.ToDateTime(SearchParameters.EndingServiceDate);
    }

    /// <summary>
    /// Restores defaults through the setters, copies them into SearchParameters, and reloads.
    /// Unlike SearchClaims, this copy does not reset the page number or result-set id.
    /// </summary>
    public async void ResetFilters()
    {
        StartDate = _defaultStartDate;
        EndDate = _defaultEndDate;
        SelectedClaimType = ClaimTypes.First();
        SelectedClaimStatus = ClaimStatuses.First();

        if (CompleteMembers is not null)
        {
            SelectedCompleteMember = CompleteMembers.First();
        }

        if (Providers is not null)
        {
            SelectedProvider = Providers.First();
        }

        SearchParameters = new ClaimsRequestModel(FilterParameters!);

        await Update();
    }

    public async Task DoInjuryorIllnessCommand()
    {
        await Browser.OpenAsync(_appConfig.InjuryorIllnessUri);
    }

    /// <summary>
    /// Because FirstRun may already be false, the SortExpression assignment inside
    /// SetDefaultParameters can itself start a search before SearchClaims runs.
    /// </summary>
    public async Task ResetClaimsParametersAndSearchClaims()
    {
        SetDefaultParameters();
        await SearchClaims();
    }

    #endregion

    #region Saved Claims

    public void GetSavedClaims()
    {
        SavedClaims = _claimsService.GetSavedClaims();
    }

    /// <summary>
    /// Delegates the merge of saved flags into the loaded claims to the service.
    /// </summary>
    public void UpdateClaimsWithSavedClaims()
    {
        _claimsService.UpdateClaimsWithSavedClaims(Claims,SavedClaims);
    }

    /// <summary>
    /// Reloading saved claims after saving refreshes the saved flags on the loaded results.
    /// </summary>
    public virtual void SaveClaim(ClaimGroup claim)
    {
        _claimsService.SaveClaim(claim);
        GetSavedClaims();
    }

    /// <summary>
    /// Returns null when nothing is saved or when the service call throws; IsBusy is cleared in
    /// either case.
    /// </summary>
    public async Task<List<ClaimGroup>?> GetClaimsFromSavedClaims()
    {
        if (SavedClaims?.SavedClaims is null)
        {
            return null;
        }

        List<ClaimGroup>? claims = null;

        try
        {
            IsBusy = true;
            claims = await _claimsService.GetClaimsFromSavedClaimsModel(SavedClaims);
        }
        catch (Exception)
        {
            // ignored
        }
        finally
        {
            IsBusy = false;
        }

        return claims;
    }

    #endregion
}

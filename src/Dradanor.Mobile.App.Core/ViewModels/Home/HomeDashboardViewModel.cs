/*
 * Drives the home dashboard. The constructor builds the cost and claims section view models
 * through the factory, loads recent provider searches, and subscribes to the web auth member
 * summary event. When a summary arrives, OnMemberSummarySuccess does one of two things: for a
 * missing or unlinked member it flags the session and unsubscribes, and otherwise it fills the
 * session, marks it logged in and publishes messenger updates. Each command is created lazily and
 * mostly navigates to another dashboard. A static helper splits a URL's query string into a
 * key/value map.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Text.Json;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Factories;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using Dradanor.Mobile.App.Core.ViewModels.IdCard;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Core.ViewModels.UrgentCare;
using Microsoft.Maui.Authentication;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Core.ViewModels.Home
{
	/// <summary>
	/// Adds search history, member summary handling and dashboard navigation on top of the shared
	/// home behavior in the base class.
	/// </summary>
	public class HomeDashboardViewModel : HomeViewModel
	{
		#region Backing Variables

		private readonly IMvxTextProvider _textProvider;
		private readonly IRecentSearchService _recentSearchService;

		public readonly IAppService AppService;

		private readonly IWebBrowserService _webBrowserService;

		private readonly IAuthenticationService _authenticationService;
		private readonly IWebAuth _webAuth;

		private HomeCostSectionViewModel _costViewModel;
		private HomeClaimsSectionViewModel _claimsViewModel;
		private MvxCommand _providerSearchCommand;
		private MvxCommand _registerCommand;
		private MvxCommand _showBenefitsDashboardCommand;
		private MvxCommand _showCostsandBalancesDashboardCommand;
		private MvxCommand _showUrgentCareDashboardCommand;
		private RecentProviderSearchModel _recentSearchModel;
		private List<ProviderSearchModel> _recentSearches;
		private Contract _activeContract;
		private MemberSummaryModel _memberSummary;

		#endregion Backing Variables

		#region Constructors

		public HomeDashboardViewModel(
			IHomeService homeService,
			IAuthenticationService authenticationService,
			IPromotionService promotionService,
			ILocalDataService dataService,
			IProviderSearchService searchService,
			IMvxTextProvider textProvider,
			IRecentSearchService recentSearchService,
			IAppService appService,
			IClaimsService claimsService,
			IViewModelFactory viewModelFactory,
			IAggregateService aggregateService,
			ITextSourceFactory textSourceFactory,
			IVersionCheckService versionCheckService,
			IHandler<bool, VersionHandlerRequest> versionHandler,
			AppSession appSession,
			IMvxNavigationService navigationService,
			IWebAuth webAuth) : base(
				homeService,
				promotionService,
				dataService,
				searchService,
				claimsService,
				viewModelFactory,
				aggregateService,
				textSourceFactory,
				versionCheckService,
				versionHandler,
				appSession,
				navigationService,
				webAuth)
		{
			_textProvider = textProvider.ThrowIfNull(nameof(textProvider));

			// Assigning through the property rather than the field raises a change notification,
			// so bindings pick up the factory-created section.
			CostViewModel = ViewModelFactory
				.Create<HomeCostSectionViewModel>()
				.ThrowIfNull(nameof(CostViewModel));

			ClaimsViewModel = ViewModelFactory
				.Create<HomeClaimsSectionViewModel>()
				.ThrowIfNull(nameof(ClaimsViewModel));

			_webBrowserService = aggregateService.WebBrowserService;
			_authenticationService = authenticationService;
			_webAuth = webAuth;
			// The handler is detached only in the null or unlinked branches of
			// OnMemberSummarySuccess. For a linked member it stays attached and runs again on
			// every later summary event.
			_webAuth.MemberSummarySuccess += OnMemberSummarySuccess;

			_recentSearchService = recentSearchService;

			AppService = appService;

			RegisterWebsite = new WebsiteModel()
			{
				Title = "Register",
				Url = AppConfig.RegistrationUri
			};

			// Runs during construction so RecentSearchModel and RecentSearches are already filled
			// before any view binds to them.
			GetRecentSearches();
		}

		#endregion Constructors

		#region Properties

		public ClaimGroup SelectedClaim { get; set; }

		public HomeCostSectionViewModel CostViewModel
		{
			get => _costViewModel;
			set
			{
				_costViewModel = value;
				RaisePropertyChanged(() => CostViewModel);
			}
		}

		public HomeClaimsSectionViewModel ClaimsViewModel
		{
			get => _claimsViewModel;
			set
			{

				_claimsViewModel = value;
				RaisePropertyChanged(() => ClaimsViewModel);

			}
		}
		public WebsiteModel RegisterWebsite { get; set; }

		/// <summary>
		/// Gives false rather than throwing when the session has no active member yet.
		/// </summary>
		public bool IsActiveAccount => AppSession.ActiveMember != null
			&& AppSession.ActiveMember.HasActiveCoverage;

		public bool IsLoggedIn => AppSession.LoggedIn;

		public string CopayQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your copay. To learn more, visit healthplan.example/QBPC.";
		public string CoInsuranceQBPCText => "When you visit a Quality Blue doctor, you receive a discount on your coinsurance. To learn more, visit healthplan.example/QBPC.";

		#endregion Properties

		#region Commands

		public void GoToProviderDashboard(ProviderSearchModel searchModel)
		{
			// The search model is passed as the navigation parameter, so the provider dashboard
			// opens on that earlier search.
			NavigationService.Navigate<ProviderDashboardViewModel, ProviderSearchModel>(searchModel);
		}

		public void GoToClaimsDashboard()
		{
			//if not logged in, open login page
			if (!AppSession.LoggedIn)
			{
				// Starts the cached OAuth check when logged out. The navigation below happens in
				// either case, right after this call.
				_webAuth.CheckOAuthCacheAsync();
			}

			NavigationService.Navigate<ClaimsDashboardViewModel>();
		}

		public void GoToIdCardDashboard()
		{
			//if not logged in, open login page
			if (!AppSession.LoggedIn)
			{
				_webAuth.CheckOAuthCacheAsync();
			}

			NavigationService.Navigate<IdCardDashboardViewModel>();
		}
		#endregion Commands

		#region New Page Commands

		public ICommand ProviderSearchCommand
		{
			get
			{
				// Created on first read and cached, so every read returns the same command
				// instance. The other command properties below follow the same pattern.
				_providerSearchCommand = _providerSearchCommand ??
					new MvxCommand(ShowProviderSearch);
				return _providerSearchCommand;
			}
		}

		private void ShowProviderSearch()
		{
			NavigationService.Navigate<ProviderSearchViewModel>();
		}

		public ICommand RegisterCommand
		{
			get
			{
				_registerCommand = _registerCommand ?? new MvxCommand(OpenRegistrationView);
				return _registerCommand;
			}
		}

		private void OpenRegistrationView()
		{
			// RegisterWebsite has a public setter and may be cleared. The null check turns the
			// command into a no-op instead of a null dereference.
			if (RegisterWebsite != null)
			{
				_webBrowserService.OpenWebPage(RegisterWebsite.Url);
			}
		}

		public ICommand ShowBenefitsDashboardCommand
		{
			get
			{
				_showBenefitsDashboardCommand = _showBenefitsDashboardCommand ??
					new MvxCommand(ShowBenefitsDashboard);
				return _showBenefitsDashboardCommand;
			}
		}

		private void ShowBenefitsDashboard()
		{
			NavigationService.Navigate<BenefitsDashboardViewModel>();
		}

		public ICommand ShowCostsAndBalancesDashboardCommand
		{
			get
			{
				_showCostsandBalancesDashboardCommand = _showCostsandBalancesDashboardCommand ??
					new MvxCommand(ShowCostsAndBalancesDashboard);
				return _showCostsandBalancesDashboardCommand;
			}
		}

		private void ShowCostsAndBalancesDashboard()
		{
			NavigationService.Navigate<CostsAndBalancesDashboardViewModel>();
		}

		public ICommand ShowUrgentCareDashboardCommand
		{
			get
			{
				_showUrgentCareDashboardCommand = _showUrgentCareDashboardCommand ??
					new MvxCommand(ShowUrgentCareDashboard);
				return _showUrgentCareDashboardCommand;
			}
		}

		private void ShowUrgentCareDashboard()
		{
			NavigationService.Navigate<UrgentCareDashboardViewModel>();
		}

		#endregion New Page Commands
		#region Search History

		public RecentProviderSearchModel RecentSearchModel
		{
			get => _recentSearchModel;
			set
			{
				_recentSearchModel = value;
				RaisePropertyChanged(() => RecentSearchModel);
				// Also copies the model's list into RecentSearches. Setting null leaves the
				// previous RecentSearches list in place while RecentSearchModel itself becomes
				// null.
				if (value != null)
					RecentSearches = value.RecentSearches;
			}
		}

		public List<ProviderSearchModel> RecentSearches
		{
			get => _recentSearches;
			set
			{
				_recentSearches = value;
				RaisePropertyChanged(() => RecentSearches);
			}
		}
		/// <summary>
		/// Get From Search History 
		/// </summary>
		public void GetRecentSearches() => RecentSearchModel =
			_recentSearchService.GetRecentSearches() ?? new RecentProviderSearchModel();

		/// <summary>
		/// delete search,item then returned from service subtract 1,after removed set to view. 
		/// </summary>
		/// <param name="searchModel"></param>
		public void DeleteSearch(ProviderSearchModel searchModel)
		{
			_recentSearchService.DeleteSearch(searchModel);
			// Unlike GetRecentSearches there is no empty-model fallback here. A null result clears
			// RecentSearchModel but keeps the old RecentSearches list bound.
			RecentSearchModel = _recentSearchService.GetRecentSearches();
		}

		#endregion Search History

		#region Methods

		public override void ShowClaimDetail(ClaimGroup claim)
		{
			// Stored before navigating so this view model still knows which claim was opened. The
			// same claim goes to the detail page as its navigation parameter.
			SelectedClaim = claim;
			NavigationService.Navigate<HomeDashboardClaimGroupViewModel, ClaimGroup>(claim);
		}

		/// <summary>
		/// To Start a call dialog
		/// </summary>
		/// <param name="phoneNumber"></param>
		public void CallPhoneNumber(string phoneNumber)
		{
			PhoneNumber.Call(string.Empty, phoneNumber);
		}

		public Contract ActiveContract
		{
			get => _activeContract;
			set
			{
				_activeContract = value;
				RaisePropertyChanged(() => ActiveContract);

				// A null contract returns early and leaves IsBusy as it was. A non-null one turns
				// the busy state on, and OnMemberSummarySuccess turns it off again.
				if (_activeContract == null) return;
				IsBusy = true;
			}
		}

		public MemberSummaryModel MemberSummary
		{
			get => _memberSummary;
			set
			{
				_memberSummary = value;
				RaisePropertyChanged(() => MemberSummary);
			}
		}

		public void OnMemberSummarySuccess(object sender, WebAuthEventArgs args)
		{

			var memberSummary = args.Model;
			// Written to the session before the branches, so a null summary is stored as well and
			// replaces any earlier one.
			AppSession.MemberSummary = memberSummary;

			// A null summary and an unlinked member take the same path. Both set Nonlinkeduser and
			// detach the handler, so this instance ignores any further summary events.
			if (memberSummary is null)
			{
				AppSession.Nonlinkeduser = true;
				_webAuth.MemberSummarySuccess -= OnMemberSummarySuccess;
			}

			else if (memberSummary.IsUnlinkedMember == true)
			{
				AppSession.Nonlinkeduser = true;
				_webAuth.MemberSummarySuccess -= OnMemberSummarySuccess;
			}

			else
			{
				// Set the index to zero
				AppSession.MemberSummary.ContractIndex = 0;


				// ActiveMember changes only when the list has at least one entry. A null or empty
				// list leaves any earlier active member untouched while LoggedIn still becomes
				// true.
				if (memberSummary.ActiveMemberList?.Count > 0)
				{
					AppSession.ActiveMember = memberSummary.ActiveMemberList.First();
				}
				MemberSummary = AppSession.MemberSummary;
				AppSession.LoggedIn = true;

				// The messenger is resolved from the container at event time. The summary update
				// is published before the logged-in message, so logged-in subscribers see the new
				// summary.
				var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
				messenger.Publish(new MemberSummaryUpdatedMessage(this));
				messenger.Publish(new LoggedInMessage(this, true));
			}

			// Runs on all three branches, ending the busy state that the ActiveContract setter may
			// have started.
			IsBusy = false;
		}

		/// <summary>
		/// ReadJwtToken decodes the ID token's header and payload without checking its signature.
		/// It throws if IdToken is not in JWT compact form.
		/// </summary>
		public JwtSecurityToken ParseAuthenticationResult(WebAuthenticatorResult authenticationResult) => new JwtSecurityTokenHandler().ReadJwtToken(authenticationResult.IdToken);
		public static Dictionary<string, string> GetQueryMapFromURL(string query)
		{
			query = query.Substring(query.IndexOf("?", StringComparison.CurrentCulture) + 1);
			var keyValPairs = query.Split('&');
			var queryValues = new Dictionary<string, string>();
			foreach (var keyValPair in keyValPairs)
			{
				var queryStrKey = keyValPair.Split('=')[0];
				// ElementAtOrDefault gives null for a pair with no '=', so "state" maps to null.
				// For "k=a=b", only "a" is kept because later segments are dropped.
				var queryStrValue = keyValPair.Split('=').ElementAtOrDefault(1);
				// The indexer overwrites instead of throwing on repeats, so for "x=1&x=2" the last
				// value wins and x maps to "2".
				queryValues[queryStrKey] = queryStrValue;
			}
			return queryValues;
		}
		#endregion Methods
	}
}

/*
 * Backs the home screen: it greets the member, opens feature screens, keeps a promotions carousel,
 * tracks saved doctors and claims, and runs a once-per-session version check. The feature commands
 * are created on first read and all go through OpenNewScreen, which uses AppSession.IsLoginStart
 * to ignore repeat taps. Promotions are expected to be set up in order: ResetPromotionsModel seeds
 * the default promotion, CheckForCachedPromotions adds stored ones, DownloadPromotions merges
 * fresh data, SetPromotionImageData fills images, and CachePromotions stamps and stores the
 * result. Saved claims are read again from ClaimsService each time the view is appearing.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.ViewModels.Helpers;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Json;
using MvvmCross.Commands;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using System;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using System.Text.Json;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.Models.Member;
using Dradanor.Mobile.App.Core.Models.Promotions;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using Dradanor.Mobile.App.Core.Models.VersionCheck;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using Dradanor.Mobile.App.Core.ViewModels.Forms;
using Dradanor.Mobile.App.Core.ViewModels.IdCard;
using Dradanor.Mobile.App.Core.ViewModels.VersionCheck;
using Dradanor.Mobile.App.Core.Interfaces.Factories;
using System.Linq;
using Humanizer;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Core.ViewModels.Home
{
	public class HomeViewModel : BaseViewModel
	{
		private readonly IVersionCheckService _versionCheckService;
		private readonly IHandler<bool, VersionHandlerRequest> _versionHandler;
		/// <summary>
		/// Storage key under which the terms-and-conditions acceptance flag is written and read.
		/// </summary>
		private const string TermsAndConditionsFile = "TermsAndConditions";

		private Promotion _defaultPromotion;
		private bool _hasSavedClaims;
		private SavedClaimsModel _savedClaims;

		protected AppConfig AppConfig;
		public SavedProviderViewModel SavedProviderViewModel;
		protected IHomeService HomeService;
		protected readonly IPromotionService PromotionService;
		protected ILocalDataService DataService;
		protected readonly IClaimsService ClaimsService;
		protected IViewModelFactory ViewModelFactory;
		protected readonly IProviderSearchService SearchService;
		protected readonly ITextSourceFactory TextSourceFactory;

		private Contract _activeContract;

		private bool _hasSavedDoctors;
		private PromotionsModel _promotionsModel;
		private string _serviceDownMessage;
		private string _serviceDownTitle;
		private bool _isServiceDown;
		private string _title;

		public HomeViewModel(IHomeService homeService,
				IPromotionService promotionService,
				ILocalDataService dataService,
				IProviderSearchService searchService,
				IClaimsService claimsService,
				IViewModelFactory viewModelFactory,
				IAggregateService aggregateService,
				ITextSourceFactory textSourceFactory,
				IVersionCheckService versionCheckService,
				IHandler<bool, VersionHandlerRequest> versionHandler,
				AppSession appSession,
				IMvxNavigationService navigationService,
				IWebAuth webAuth)
				: base(aggregateService, appSession, navigationService, webAuth)
		{
			// AppConfig is resolved from the MvvmCross IoC container rather than injected, and its
			// DefaultPromotion is copied below so ResetPromotionsModel always has an entry to seed
			// with.
			AppConfig = AppConfig ??
							Mvx.IoCProvider.Resolve<AppConfig>();
			_versionCheckService = versionCheckService.ThrowIfNull(nameof(versionCheckService));
			_versionHandler = versionHandler.ThrowIfNull(nameof(versionHandler));
			HomeService = homeService.ThrowIfNull(nameof(homeService));
			PromotionService = promotionService.ThrowIfNull(nameof(promotionService));
			DataService = dataService.ThrowIfNull(nameof(dataService));
			SearchService = searchService.ThrowIfNull(nameof(searchService));
			ClaimsService = claimsService.ThrowIfNull(nameof(claimsService));
			ViewModelFactory = viewModelFactory.ThrowIfNull(nameof(viewModelFactory));
			TextSourceFactory = textSourceFactory.ThrowIfNull(nameof(textSourceFactory));
			// Both child view models come from the factory; VersionCheck and ShowVersionCheck rely
			// on VersionCheckViewModel being set here.
			SavedProviderViewModel = ViewModelFactory.Create<SavedProviderViewModel>().ThrowIfNull(nameof(SavedProviderViewModel));
			VersionCheckViewModel = ViewModelFactory.Create<VersionCheckViewModel>().ThrowIfNull(nameof(VersionCheckViewModel));
			DefaultPromotion = AppConfig.DefaultPromotion;
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Clears the busy state that the ActiveContract setter turns on when a contract is
			// assigned.
			IsBusy = false;
		}

		public override void ViewAppearing()
		{
			// The menu is built before the base call, and the title and saved claims are refreshed
			// on every appearance so they match the current login state.
			BuildMenu();
			base.ViewAppearing();
			UpdateTitle();

			GetSavedClaims();
		}

		public Contract ActiveContract
		{
			get => _activeContract;
			set
			{
				_activeContract = value;
				RaisePropertyChanged(() => ActiveContract);
				// A null contract still raises the change notification but leaves IsBusy as it
				// was.
				if (_activeContract == null)
				{
					return;
				}

				IsBusy = true;
			}
		}

		public static Dictionary<string, string> GetQueryMapFromURL(string query)
		{
			query = query.Substring(query.IndexOf("?", System.StringComparison.CurrentCulture) + 1);
			var arr = query.Split('&');
			var dict = new Dictionary<string, string>();
			foreach (var item in arr)
			{
				var key = item.Split('=')[0];
				var value = item.Split('=').ElementAtOrDefault(1);
				dict[key] = value;
			}

			return dict;
		}

		public void UpdateTitle()
		{
			// The first name is read only when CanShowWelcomeTitle has confirmed that the member
			// is logged in and has a non-empty first name; otherwise a greeting based on the time
			// of day is used.
			Title = CanShowWelcomeTitle() ? $"Welcome, {AppSession.MemberSummary.FirstName.ToTitleCase()}!" : GetTitleFromTime();
		}
		public bool CanShowWelcomeTitle()
		{
			return AppSession.LoggedIn &&
						 !string.IsNullOrEmpty(AppSession.MemberSummary?.FirstName);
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

		public Promotion DefaultPromotion
		{
			get => _defaultPromotion;
			set
			{
				_defaultPromotion = value;
				RaisePropertyChanged(() => DefaultPromotion);
			}
		}

		public PromotionsModel PromotionsModel
		{
			get => _promotionsModel;
			set
			{
				_promotionsModel = value;
				RaisePropertyChanged(() => PromotionsModel);
			}
		}

		/// <summary>
		/// Has no field of its own: the value is stored on VersionCheckViewModel, and the
		/// notification is raised for this view model's bindings.
		/// </summary>
		public VersionModel VersionCheck
		{
			get => VersionCheckViewModel.Version;
			set
			{
				VersionCheckViewModel.Version = value;
				RaisePropertyChanged(() => VersionCheck);
			}
		}

		public IVersionCheckViewModel VersionCheckViewModel { get; set; }
		public SavedClaimsModel SavedClaims
		{
			get => _savedClaims;
			set
			{
				_savedClaims = value;
				RaisePropertyChanged(() => SavedClaims);
			}
		}

		public IdCardViewModel IdCard
		{
			get => _idCard;
			set
			{
				_idCard = value;
				RaisePropertyChanged(() => IdCard);
			}
		}

		public bool HasSavedClaims
		{
			get => _hasSavedClaims;
			set
			{
				_hasSavedClaims = value;
				RaisePropertyChanged(() => HasSavedClaims);
			}
		}

		public string ServiceDownMessage
		{
			get => _serviceDownMessage;
			set
			{
				_serviceDownMessage = value;
				RaisePropertyChanged(() => ServiceDownMessage);
			}
		}

		public string ServiceDownTitle
		{
			get => _serviceDownTitle;
			set
			{
				_serviceDownTitle = value;
				RaisePropertyChanged(() => ServiceDownTitle);
			}
		}

		public bool IsServiceDown
		{
			get => _isServiceDown;
			set
			{
				_isServiceDown = value;
				RaisePropertyChanged(() => IsServiceDown);
			}
		}

		public override string Title
		{
			get => _title;
			set
			{
				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public static string TermsTitle => GeneralPresenter.TermsTitle;
		public static string TermsBody => GeneralPresenter.TermsBody;

		#region Commands

		private MvxAsyncCommand _benefitsCommand;
		private MvxAsyncCommand _claimsCommand;
		private MvxAsyncCommand _contactUsCommand;
		private MvxAsyncCommand _costsAndBalancesCommand;
		private MvxAsyncCommand _findDoctorCommand;
		private MvxAsyncCommand _IdCardCommand;
		private MvxAsyncCommand _openFormsList;
		private IdCardViewModel _idCard;

		public ICommand FindDoctorCommand
		{
			get => _findDoctorCommand ?? (_findDoctorCommand = new MvxAsyncCommand(DoFindDoctorCommand));
		}

		public ICommand ContactUsCommand
		{
			get => _contactUsCommand ?? (_contactUsCommand = new MvxAsyncCommand(DoContactUs));
		}

		public ICommand IdCardCommand
		{
			get => _IdCardCommand ?? (_IdCardCommand = new MvxAsyncCommand(DoIdCardCommand));
		}

		public ICommand ClaimsCommand
		{
			get => _claimsCommand ?? (_claimsCommand = new MvxAsyncCommand(DoClaimsCommand));
		}

		public ICommand BenefitsCommand
		{
			get => _benefitsCommand ?? (_benefitsCommand = new MvxAsyncCommand(DoBenefitsCommand));
		}

		public ICommand CostsAndBalancesCommand
		{
			get => _costsAndBalancesCommand ?? (_costsAndBalancesCommand = new MvxAsyncCommand(DoCostsAndBalancesCommand));
		}

		public ICommand OpenFormsList
		{
			get => _openFormsList ?? (_openFormsList = new MvxAsyncCommand(DoOpenFormListCommand));
		}

		private async Task DoFindDoctorCommand()
		{
			await OpenNewScreen(ServiceType.Provider);
		}

		private async Task DoOpenFormListCommand()
		{
			await OpenNewScreen(ServiceType.Forms);
		}

		private async Task DoClaimsCommand()
		{
			await OpenNewScreen(ServiceType.Claims);
		}

		private async Task DoIdCardCommand()
		{
			await OpenNewScreen(ServiceType.IdCard);
		}

		private async Task DoBenefitsCommand()
		{
			await OpenNewScreen(ServiceType.Benefits);
		}

		private async Task DoCostsAndBalancesCommand()
		{
			await OpenNewScreen(ServiceType.CostsBalances);
		}

		/// <summary>
		/// AppSession.IsLoginStart serves as a guard against running this twice at once: the first
		/// call sets it and this method never clears it, so later calls return immediately until
		/// something resets it to false. ContactUs and Help still set the flag but navigate
		/// nowhere.
		/// </summary>
		public async Task OpenNewScreen(ServiceType serviceType)
		{
			if (AppSession.IsLoginStart)
			{
				return;
			}

			AppSession.IsLoginStart = true;

			switch (serviceType)
			{
				case ServiceType.ContactUs:
				case ServiceType.Help:
					break;
				case ServiceType.Provider:
					await ShowViewModelIfServiceAvailable<ProviderSearchViewModel>(ServiceType.Provider);
					break;
				case ServiceType.Claims:
					await ShowViewModelIfServiceAvailable<ClaimsViewModel>(ServiceType.Claims);
					break;
				case ServiceType.IdCard:
					await ShowViewModelIfServiceAvailable<IdCardViewModel>(ServiceType.IdCard);
					break;
				case ServiceType.Benefits:
					await ShowViewModelIfServiceAvailable<BenefitsViewModel>(ServiceType.Benefits);
					break;
				case ServiceType.CostsBalances:
					await ShowViewModelIfServiceAvailable<CostsAndBalancesViewModel>(ServiceType.CostsBalances);
					break;
				case ServiceType.Forms:
					await ShowViewModelIfServiceAvailable<FormsViewModel>(ServiceType.Forms);
					break;
			}
		}

		public async Task ShowPromotion(Promotion promotion)
		{
			// Opens the promotion's URL through the MAUI Browser API instead of navigating inside
			// the app.
			await Browser.OpenAsync(promotion.Url);
		}
		#endregion


		private MvxAsyncCommand _fullSiteCommand;

		public ICommand FullSiteCommand
		{
			get => _fullSiteCommand ?? (_fullSiteCommand = new MvxAsyncCommand(DoFullSite));
		}

		private async Task DoFullSite()
		{
			await NavigationService.Navigate<SimpleWebViewModel, ViewModelObjects.SimpleWebViewModelObject>(new ViewModelObjects.SimpleWebViewModelObject
			{
				Url = AppConfig.PublicSiteUrl,
				Title = "DRADANOR",
				Shareable = true,
				ActionItems = true
			});
		}

		/// <summary>
		/// The message and title are copied from the session whatever isVisible is, so hiding the
		/// banner keeps its last text.
		/// </summary>
		public void SetServiceDownMessageVisibility(bool isVisible)
		{
			IsServiceDown = isVisible;
			ServiceDownMessage = AppSession.ServiceAvailability.Message;
			ServiceDownTitle = AppSession.ServiceAvailability.Title;
		}

		public void GetSavedDoctors()
		{
			SavedProviderViewModel.GetSavedDoctors();
			// HasSavedDoctors is copied after each change so the home screen binding follows the
			// child view model.
			HasSavedDoctors = SavedProviderViewModel.HasSavedDoctors;
		}

		public void SaveDoctor(ProviderModel providerModel)
		{
			SavedProviderViewModel.SaveDoctor(providerModel);
			HasSavedDoctors = SavedProviderViewModel.HasSavedDoctors;
		}

		public static string GetTitleFromTime()
		{
			// Uses local device time. Any TimeOfDay value other than the three listed falls back
			// to "Hello".
			var timeOfDay = DateTime.Now.GetTimeOfDay();
			return timeOfDay switch
			{
				TimeOfDay.Morning => "Good Morning",
				TimeOfDay.Afternoon => "Good Afternoon",
				TimeOfDay.Evening => "Good Evening",
				_ => "Hello",
			};
		}

		public void ResetPromotionsModel()
		{
			// Replaces the whole model, so the list holds only the default promotion and
			// CachedTime is left at its default value.
			PromotionsModel = new PromotionsModel { Promotions = [DefaultPromotion] };
		}

		public async Task CheckVersion()
		{
			try
			{
				// The flag is set before the await, so a second call made while the request is
				// still running returns at once.
				if (AppSession.VersionHasBeenChecked)
				{
					return;
				}

				AppSession.VersionHasBeenChecked = true;

				VersionCheck = await _versionCheckService.GetVersionCheck();
			}
			catch (Exception ex)
			{
				// Clearing the flag on failure lets a later call try again.
				AppSession.VersionHasBeenChecked = false;
				Logger.Log(LogType.Error, ex, nameof(CheckVersion));
			}
		}

		public async Task DownloadPromotions(PromotionDeviceType deviceType)
		{
			try
			{
				var promotionsModel = await PromotionService.GetPromotionsAsync(deviceType);
				// A null result changes nothing and publishes no DataLoadedMessage.
				if (promotionsModel != null)
				{
					// A full rebuild happens when the model has never been cached or was cached on
					// an earlier calendar day. If PromotionsModel is null, the first test is false
					// and the second is true, so it is rebuilt. A same-day cache is merged in
					// place instead.
					if (PromotionsModel?.CachedTime == DateTime.MinValue || PromotionsModel?.CachedTime.Date != DateTime.Now.Date)
					{
						ResetPromotionsModel();

						// Only promotions whose date window includes the current UTC time are
						// added after the default promotion.
						var activePromotions = promotionsModel.Promotions.Where(DetermineIfPromotionIsActive);

						PromotionsModel.Promotions.AddRange(activePromotions);
					}
					else
					{
						// In the merge, promotions that are already held but are now inactive or
						// missing from the download stay in the list. Only the first entry with a
						// given Id is matched.
						foreach (var promotion in promotionsModel.Promotions)
						{
							if (!DetermineIfPromotionIsActive(promotion))
							{
								continue;
							}

							var existingPromotion = PromotionsModel
								.Promotions.FirstOrDefault(x => x.Id == promotion.Id);

							var sameImagePromotion = PromotionsModel
								.Promotions.FirstOrDefault(x => x.Id == promotion.Id && x.ImageUrl == promotion.ImageUrl);

							// If existing promotion is null, we've found a new promo and we can add it
							if (existingPromotion == null)
							{
								PromotionsModel.Promotions.Add(promotion);
							}
							// Otherwise, if there is an existing promo with the same image url, we replace it and keep the loaded image data
							else if (sameImagePromotion != null)
							{
								var index = PromotionsModel.Promotions.IndexOf(sameImagePromotion);
								var data = PromotionsModel.Promotions[index].ImageData;

								PromotionsModel.Promotions[index] = promotion;
								PromotionsModel.Promotions[index].ImageData = data;
							}
							else // Lastly, the image url changed, so we replace the promo without the loaded image data
							{
								var index = PromotionsModel.Promotions.IndexOf(existingPromotion);
								PromotionsModel.Promotions[index] = promotion;
							}
						}
					}

					// final order of promotions is determined by their Order value
					PromotionsModel.Promotions = PromotionsModel.Promotions.OrderBy(x => x.Order).ToList();

					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new DataLoadedMessage(this, true));
				}
			}
			catch (Exception ex) {
				// Subscribers are told that loading failed, so they do not wait for data.
				Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new DataLoadedMessage(this, false));
				Logger.Log(LogType.Error, ex, nameof(DownloadPromotions));
			}
		}

		/// <summary>
		/// Both ends of the range are inclusive: a promotion whose StartDate equals the current UTC
		/// instant already counts as active.
		/// </summary>
		private static bool DetermineIfPromotionIsActive(Promotion promotion)
		{
			var now = DateTime.UtcNow;
			return promotion.StartDate <= now &&
				 promotion.EndDate >= now;
		}


		public virtual void ShowProviderDetail(ProviderModel provider)
		{
			NavigationService.Navigate<ProviderDetailViewModel, ProviderModel>(provider);
		}

		public virtual void ShowClaimDetail(ClaimGroup claim)
		{
			// A null group, a null list or an empty claims list does nothing.
			if (claim == null || claim.Claims == null || claim.Claims.Any() == false)
			{
				return;
			}

			// Several claims open the group screen after SerializeClaims runs on the group.
			// Exactly one claim opens its detail screen directly.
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
		/// Requires PromotionsModel to be set. Only the first promotion with the given id receives
		/// the bytes; an unknown id changes nothing.
		/// </summary>
		public void SetPromotionImageData(byte[] bytes, string id)
		{
			var count = PromotionsModel.Promotions.Count(p => p.Id == id);
			if (count > 0)
			{
				PromotionsModel.Promotions.FirstOrDefault(p => p.Id == id).ImageData = bytes;
			}
		}

		public void CachePromotions()
		{
			// The timestamp decides whether the next same-day DownloadPromotions merges rather
			// than rebuilds.
			PromotionsModel.CachedTime = DateTime.Now;
			DataService.WritePromotionData(PromotionsModel);
		}

		/// <summary>
		/// Requires PromotionsModel to exist first, for example from ResetPromotionsModel.
		/// </summary>
		public void CheckForCachedPromotions()
		{
			var cachedData = DataService.GetPromotionData();
			if (cachedData != null)
			{
				// Cached entries marked Default are skipped because the reset model already holds
				// the default promotion. The others are appended after it, sorted by Order.
				PromotionsModel.Promotions.AddRange(cachedData.Promotions.Where(promotion => promotion.Default == false).OrderBy(promotion => promotion.Order));
				// Copying the cached timestamp lets DownloadPromotions decide between merging and
				// rebuilding.
				PromotionsModel.CachedTime = cachedData.CachedTime;

				ExtensionMethods.LogInfo("Promotion Loaded");
			}
		}

		public bool ShouldPromptUserForSavedClaims()
		{
			return ClaimsService.PromptUserForSavedClaims();
		}

		public void SetSavedClaimPromptPreference(bool value)
		{
			ClaimsService.SetPromptUserForSavedClaims(value);
		}

		public void GetSavedClaims()
		{
			// When logged out, SavedClaims keeps its previous value, but UpdateHasSavedClaims
			// still reports false.
			if (AppSession.LoggedIn)
			{
				SavedClaims = ClaimsService.GetSavedClaims();
			}

			UpdateHasSavedClaims();
		}

		/// <summary>
		/// Re-reads saved claims after the write so SavedClaims and HasSavedClaims reflect the
		/// stored state.
		/// </summary>
		public void SaveClaim(ClaimGroup claim)
		{
			ClaimsService.SaveClaim(claim);
			GetSavedClaims();
		}

		/// <summary>
		/// Returns null rather than an empty list when nothing is saved or the user is logged out.
		/// The finally block clears IsBusy even if the service call throws.
		/// </summary>
		public async Task<List<ClaimGroup>> GetClaimsFromSavedClaims()
		{
			if (SavedClaims == null || SavedClaims.SavedClaims == null || AppSession.LoggedIn == false)
			{
				return null;
			}

			IsBusy = true;
			try
			{
				return await ClaimsService.GetClaimsFromSavedClaimsModel(SavedClaims);
			}
			finally
			{
				IsBusy = false;
			}
		}

		public void ClearAllClaims()
		{
			ClaimsService.ClearSavedClaims();
			// Re-reading after clearing updates SavedClaims and sets HasSavedClaims from the
			// stored state.
			GetSavedClaims();
		}

		public void UpdateHasSavedClaims()
		{
			// True only when the user is logged in, a saved-claims model exists and its own
			// IsValid check passes.
			HasSavedClaims = AppSession.LoggedIn && SavedClaims != null && SavedClaims.IsValid();
		}

		public void SetTermsAndConditionsAccepted()
		{
			DataService.WriteBoolData(TermsAndConditionsFile, true);
		}

		public bool HasReadTermsAndConditions()
		{
			return DataService.GetBoolData(TermsAndConditionsFile);
		}

		/// <summary>
		/// Returns false when no version has been fetched, for example if CheckVersion has not run
		/// or failed. Otherwise the child view model is given the context, app version and
		/// legacy-OS flag before its request is passed to the version handler, whose result is
		/// returned.
		/// </summary>
		public bool ShowVersionCheck(object context, string appVersion, bool isOsLegacy)
		{
			if (VersionCheck == null)
			{
				return false;
			}

			VersionCheckViewModel.Context = context;
			VersionCheckViewModel.SetAppVersion(appVersion);
			VersionCheckViewModel.IsOsLegacy = isOsLegacy;
			return _versionHandler.Handle(VersionCheckViewModel.Request);
		}
	}
}

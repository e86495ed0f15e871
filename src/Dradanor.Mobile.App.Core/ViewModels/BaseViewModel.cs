/*
 * Serves as the shared MvvmCross view-model base: it syncs the logged-in member into AppSession,
 * builds and edits the hamburger menu lists, and routes menu sections to navigation or browser
 * calls. When the view appears, the web-auth member-summary event is subscribed; its handler
 * stores the member summary, sets AppSession flags and publishes messenger messages that other
 * views react to. Menu selections go through SelectMenuItemSection, which checks the session's
 * service-availability list, login state and feature flags before navigating. AppSession and the
 * menu list fields are shared state. The menu list must be filled by one of the Build methods
 * before RebuildMenu or UpdateMenuForMemberSummary runs, because they index into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.ServiceAvailability;
using Dradanor.Mobile.App.Core.Models.Settings;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.ViewModels.Account;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Core.ViewModels.ContactUs;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using Dradanor.Mobile.App.Core.ViewModels.Forms;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using Dradanor.Mobile.App.Core.ViewModels.Help;
using Dradanor.Mobile.App.Core.ViewModels.Helpers;
using Dradanor.Mobile.App.Core.ViewModels.IdCard;
using Dradanor.Mobile.App.Core.ViewModels.Menu;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Core.ViewModels.Settings;
using Dradanor.Mobile.App.Core.ViewModels.UrgentCare;
using Dradanor.Mobile.App.Core.ViewModels.ViewModelObjects;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Dradanor.Mobile.App.Core.Models.Member;
using System.Text.RegularExpressions;
using MvvmCross.Plugin.Messenger;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Microsoft.Maui.Devices.Sensors;
using Dradanor.Mobile.App.Core.Utils.Logging;
using Dradanor.Mobile.App.Core.Messages;
using ServiceAvailability = Dradanor.Mobile.App.Core.Models.ServiceAvailability;

namespace Dradanor.Mobile.App.Core.ViewModels
{
    /// <summary>
    ///     ViewModel Base Implementation. Provides some Helper Functions for
    ///     Commands, Page Navigation, and Other Common Functions.
    /// </summary>
    public class BaseViewModel : MvxViewModel
    {
        /// <summary>
        /// Virtual so derived pages can replace the default title shown for the page.
        /// </summary>
        public virtual string Title { get; set; } = "Dradanor";
        private readonly IAggregateService _aggregateService;
        private readonly AppConfig? _appConfig;
        private readonly Interfaces.Utils.IWebAuth _webAuth;
        /// <summary>
        /// Static lookup from a top-level view-model type to its menu section, shared by every
        /// instance; GetSectionForViewModelType indexes it directly, so a type not listed here,
        /// such as AppSettingsViewModel, throws KeyNotFoundException rather than returning
        /// Section.Unknown.
        /// </summary>
        private static readonly Dictionary<Type, Section> _mapViewModelToSection = new Dictionary<Type, Section>
        {
            {typeof(HomeViewModel), Section.Home},
            {typeof(ProviderSearchViewModel), Section.FindDoctor},
            {typeof(BenefitsViewModel), Section.Benefits},
            {typeof(IdCardViewModel), Section.IdCard},
            {typeof(ClaimsViewModel), Section.Claims},
            {typeof(CostsAndBalancesViewModel), Section.Costs},
            {typeof(UrgentCareViewModel), Section.UrgentCare},
            {typeof(AccountViewModel), Section.User},
            {typeof(FormsViewModel), Section.Forms},
        };

        protected readonly IMvxNavigationService _navigationService;
        protected IMvxNavigationService NavigationService => _navigationService;
        protected readonly IFeatureFlagsService? _featureFlagsService;
        /// <summary>
        /// Copied from AppConfig once in the constructor; BuildLoginAwareMenu and BuildMenu read
        /// this copy, while BuildDashboardMenu reads AppConfig directly.
        /// </summary>
        protected FeatureFlag? _subrogationFeatureFlag;

        private MemberSummaryModel? _memberSummary;
        private GeneralPresenter _generalPresenter;
        private IMvxMessenger _messenger;

        protected bool _isLoaded;
        private bool _isBusy;
        private bool _loading;

        /// <summary>
        /// The Build and Rebuild methods write these fields directly instead of going through the
        /// MenuItems and SubMenuItems setters, so no property-changed event is raised for those
        /// edits; bound views see them only through the same list instance.
        /// </summary>
        private List<MenuViewModel>? _menuItems;
        private List<MenuViewModel>? _subMenuitems;  //we will need these outside of a logged in context
        private ContractChangeViewModel _contractChangeViewModel;


        /// <summary>
        /// Only aggregateService is null-checked and throws; AppConfig and the feature-flag service
        /// come from the IoC container. _appConfig must be resolved before the next line reads its
        /// subrogation flag.
        /// </summary>
        public BaseViewModel(IAggregateService aggregateService, AppSession appSession,
            IMvxNavigationService navigationService, Interfaces.Utils.IWebAuth webAuth)
        {
            _aggregateService = aggregateService.ThrowIfNull(nameof(aggregateService));
            _appConfig = MvvmCross.Mvx.IoCProvider.Resolve<AppConfig>();
            _subrogationFeatureFlag = _appConfig.SubrogationFeatureFlag;
            _navigationService = navigationService;
            AppSession = appSession;
            _webAuth = webAuth;
            // Each derived view model builds its own ContractChangeViewModel and runs
            // SetupContracts during construction, so that setup cost is paid every time any page's
            // view model is created.
            ContractChangeViewModel = MvvmCross.Mvx.IoCProvider.IoCConstruct<ContractChangeViewModel>();
            ContractChangeViewModel.SetupContracts();
            _featureFlagsService = MvvmCross.Mvx.IoCProvider.Resolve<IFeatureFlagsService>();
        }

        /// <summary>
        /// The member-summary handler is attached only while the view is visible, so only the page
        /// on screen reacts to a completed login.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            _webAuth.MemberSummarySuccess += OnMemberSummarySuccess;
        }

        /// <summary>
        /// Detaching here matches the attach in ViewAppeared, so a hidden page does not keep
        /// handling login results.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _webAuth.MemberSummarySuccess -= OnMemberSummarySuccess;
        }

        /// <summary>
        /// Handles the member summary returned after login and updates the session.
        /// </summary>

        public async void OnMemberSummarySuccess(object sender, Utils.WebAuthEventArgs args)
        {
            // The handler detaches itself first, so it runs at most once per ViewAppeared
            // subscription even if the event is raised again.
            _webAuth.MemberSummarySuccess -= OnMemberSummarySuccess;

            var memberSummary = args.Model;
            IsBusy = false;
            AppSession.MemberSummary = memberSummary;

            // A null summary and an unlinked member are handled the same way: the session is
            // marked as a non-linked user and the app goes home, to HomeViewModel on phones and to
            // HomeDashboardViewModel on other idioms, with no logged-in message published.
            if (memberSummary == null || AppSession.MemberSummary.IsUnlinkedMember)
            {
                AppSession.Nonlinkeduser = true;
                if ((DeviceInfo.Idiom == DeviceIdiom.Phone))
                {
                    await _navigationService.Navigate<HomeViewModel>();
                }
                else
                {
                    await _navigationService.Navigate<HomeDashboardViewModel>();
                }
            }
            else
            {
                // The first entry of ActiveMemberList becomes the active member; an empty list
                // leaves ActiveMember unchanged here.
                if (memberSummary.ActiveMemberList.Count > 0)
                {
                    AppSession.ActiveMember = memberSummary.ActiveMemberList.First();
                }

                // The MemberSummary setter runs UpdateAppSessionWithMemberSummary, which sets
                // ActiveMember from the same list again and raises change notification for bound
                // views.
                MemberSummary = AppSession.MemberSummary;

                // LoggedIn is set before the messages go out, so subscribers to
                // MemberSummaryUpdatedMessage and LoggedInMessage already see the logged-in
                // session.
                AppSession.LoggedIn = true;

                var m = MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>();

                m.Publish(new MemberSummaryUpdatedMessage(this));
                m.Publish(new LoggedInMessage(this, true));
            }

            // Busy is cleared on both paths, so a spinner started before login stops whatever the
            // outcome.
            IsBusy = false;
        }

        /// <summary>
        /// Starts the web-auth flow from its OAuth cache; the result arrives later through the
        /// member-summary event, not through this task.
        /// </summary>
        public async Task Login() => await _webAuth.CheckOAuthCacheAsync();

        /// <summary>
        /// Member Summary loaded from WebView.  Holds the members that are linked to the
        /// users login.
        /// </summary>
        public MemberSummaryModel? MemberSummary
        {
            get => _memberSummary;
            // The order is field, then session sync, then notification, so listeners of
            // MemberSummary read an AppSession that already matches the new value.
            set { _memberSummary = value; UpdateAppSessionWithMemberSummary(); RaisePropertyChanged(() => MemberSummary); }
        }

        /// <summary>
        /// Keeps AppSession in step with the field. Null clears both the summary and the active
        /// member. Otherwise the active member is the first list entry, or null when the list is
        /// null or empty. For example, a summary with members [A, B] sets ActiveMember to A.
        /// </summary>
        private void UpdateAppSessionWithMemberSummary()
        {
            if (_memberSummary == null)
            {
                AppSession.MemberSummary = null;
                AppSession.ActiveMember = null;
            }
            else
            {
                AppSession.MemberSummary = _memberSummary;
                AppSession.ActiveMember = _memberSummary.ActiveMemberList != null && _memberSummary.ActiveMemberList.Any() ? _memberSummary.ActiveMemberList.First() : null;
            }
        }

        /// <summary>
        ///     Access GeneralPresenter, resolved on first use.
        /// </summary>
        public GeneralPresenter GeneralPresenter
        {
            // Resolved from the IoC container on first access and cached in the field for later
            // calls; Messenger below follows the same pattern.
            get => _generalPresenter ?? (_generalPresenter = MvvmCross.Mvx.IoCProvider.Resolve<GeneralPresenter>());
        }

        public IMvxMessenger Messenger
        {
            get => _messenger ?? (_messenger = MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>());
        }
        /// <summary>
        ///     The current application session.
        /// </summary>
        public AppSession AppSession { get; }

        /// <summary>
        /// Used in the ViewWillAppear lifecycle method stops us from loading the view several times
        /// </summary>

        public bool IsLoaded { get => _isLoaded; set => SetProperty(ref _isLoaded, value); }

        /// <summary>
        /// Setting IsBusy also sets Loading to the same value, so views bound to either property
        /// show the same state.
        /// </summary>
        public bool IsBusy { get { return _isBusy; } set { _isBusy = value; Loading = value; RaisePropertyChanged(() => IsBusy); } }
        public bool Loading { get { return _loading; } set { SetProperty(ref _loading, value); } }

        public List<MenuViewModel>? MenuItems { get { return _menuItems; } set { SetProperty(ref _menuItems, value); } }
        public List<MenuViewModel>? SubMenuItems { get { return _subMenuitems; } set { SetProperty(ref _subMenuitems, value); } }

        /// <summary>
        /// Filled only by BuildMenu; it stays null on instances that built their menu with another
        /// method.
        /// </summary>
        public Dictionary<Section, string> TitleDictionary { get; set; }

        #region Provider Resource String Pull out properties (used when not logged in)

        /// <summary>
        /// Text to show regarding the Quality Blue program
        /// </summary>
        public string ProviderQbpcText =>
            @"Listings for providers enrolled in our Quality Blue program are designated with ""Quality Blue Provider"" and ""QBP"" icons. To learn more, visit healthplan.example/qualityblue";

        /// <summary>
        /// Text to show about the ceritified by the Quality Blue program
        /// </summary>
        public string ProviderQbpcTopText =>
            "Primary care providers with this symbol participate in our Quality Blue program. Learn more at healthplan.example/QBPC.\n\nThis doctor is a Quality Blue Top Performer whose health improvement scores are in the top 10 percent for at least one chronic condition.";


        /// <summary>
        /// Text about the Affinity Health Program
        /// </summary>
        public string ProviderAffinityText =>
            @"Affinity Health Group - Physicians and Allied providers employed under Affinity Health Group, LLC or Monroe Surgical Hospital, LLC which focus on providing patients enhanced access to quality healthcare.";

        /// <summary>
        /// Plain link text for display; the program page itself is opened by ShowQbpcWeb.
        /// </summary>
        public string QbpcLinkText => "healthplan.example/qualityblue";

        /// <summary>
        /// Title for Quality Blue
        /// </summary>
        public string QbpcTitle => "Quality Blue";

        public string affinityTitle => "Affinity Health";

        public string QbpcTopTitle => "Quality Blue Top Performer";

        #endregion

        /// <summary>
        /// Link for Member not logged on to get more detailed info on Quality Blue program
        /// </summary>
        public async void ShowQbpcWeb()
        {
            // Opens the program page in the system browser through MAUI Browser.
            Browser.OpenAsync("https://www.healthplan.example/qualityblue");
        }

        /// <summary>
        /// Picks how provider search opens from platform, idiom, login state and a per-platform
        /// feature flag. Any exception is logged as a warning and swallowed, and the finally block
        /// clears busy on every path.
        /// </summary>
        public async Task ShowSapphireProviderSearch()
        {
            try
            {
                IsBusy = true;
                ILocationServicesCheckerService locationServiceChecker = MvvmCross.Mvx.IoCProvider.Resolve<ILocationServicesCheckerService>();
                // The default location is used unless the user is logged out and location services
                // are on; if the current-location lookup then returns null, the default is used
                // again.
                Location location = locationServiceChecker.GetDefaultLocation();

                if (!AppSession.LoggedIn && locationServiceChecker.AreLocationServicesEnabled())
                {
                    Location? loc = await locationServiceChecker.GetCurrentLocation();
                    location = loc ?? locationServiceChecker.GetDefaultLocation();
                }

                // check if we should use native provider search or browser
                FeatureFlag? flag = await _featureFlagsService!.GetFeatureFlag(DeviceInfo.Platform == DevicePlatform.iOS ? FeatureFlagType.FindADoctorSapphireIOS : FeatureFlagType.FindADoctorSapphireAndroid);

                // On iOS, the authenticated in-app flow runs only when the flag is on, the device
                // is a phone and the user is logged in; every other iOS case opens the system
                // browser.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (flag?.FlagIsEnabled == true &&
                        DeviceInfo.Idiom == DeviceIdiom.Phone &&
                        AppSession.LoggedIn)
                    {
                        // do authentication
                        await _webAuth.SapphireAuthProviderSearchAsync();
                    }
                    else
                    {
                        // A logged-in user gets the fixed authenticated URL. Otherwise the
                        // unauthenticated template is formatted with latitude as argument 0 and
                        // longitude as argument 1; for example, a location of 40.1, -75.2 fills
                        // those two slots with 40.1 and -75.2.
                        string url = AppSession.LoggedIn ? ApplicationObjects.AppConfig.AuthenticatedFindDoctorUriBase :
                            string.Format(_appConfig.UnauthFindDoctorUriBase, location.Latitude, location.Longitude);
 
                        await Browser.OpenAsync(url);
                    }
                }
                else if (DeviceInfo.Platform == DevicePlatform.Android && AppSession.LoggedIn)
                {
                    // On Android a logged-in user always goes to the authenticated flow; the flag
                    // fetched above is not consulted on this platform.
                    await _webAuth.SapphireAuthProviderSearchAsync();
                }
                else
                {
                    // Reached on Android when logged out and on any platform other than iOS and
                    // Android. ClearCacheOnLogout can be true only on those other platforms,
                    // because Android reaches this branch only when logged out.
                    var model = new SimpleWebViewModelObject()
                    {
                        Url = string.Format(_appConfig.UnauthFindDoctorUriBase, location.Latitude, location.Longitude),
                        Title = "Find A Doctor",
                        Shareable = true,
                        ActionItems = true,
                        ClearCacheOnLogout = AppSession.LoggedIn
                    };

                    await _navigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(model);

                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown, so callers such as
                // ShowViewModelIfServiceAvailable continue normally after a failed search launch.
                Logger.Log(LogType.Warning, e, $"BaseViewModel.ShowFindDoctorWeb: {e.Message}");
            }
            finally
            {
                // Runs after success, after a caught error and after any early exit, so the busy
                // flag is never left set by this method.
                IsBusy = false;
            }
        }

        public ContractChangeViewModel ContractChangeViewModel
        {
            get => _contractChangeViewModel;
            set { _contractChangeViewModel = value; RaisePropertyChanged(() => ContractChangeViewModel); }
        }

        /// <summary>
        /// Read straight from AppSession on each access, so it follows login and logout changes;
        /// null when no member summary is stored.
        /// </summary>
        public List<ActiveMemberSummary>? ActiveMemberList
        {
            get
            {
                if (AppSession.MemberSummary != null)
                {
                    return AppSession.MemberSummary.ActiveMemberList;
                }

                return null;
            }
        }
        #region "Common Information"

        /// <summary>
        ///     Determine if the device has an active network connection or not.
        /// </summary>
        /// <returns></returns>
        public bool HasConnectivity() => _aggregateService.ConnectivityService.IsConnected;

        /// <summary>
        ///     Build the main hamburger menu.
        /// </summary>
        public void BuildLoginAwareMenu()
        {
            // Builds the menu for the current login state. For example, a logged-in user with the
            // subrogation flag on gets 9 items: My Account, the six links, Forms and Log Out. A
            // logged-out user with the flag off gets 7 items: the log-in prompt and the six links.
            _menuItems = new List<MenuViewModel>{
                new LinkMenuViewModel(Section.Home, "Home"),
                new LinkMenuViewModel(Section.FindDoctor,"Find a Doctor"),
                new LinkMenuViewModel(Section.IdCard,"My ID Card"),
                new LinkMenuViewModel(Section.Claims,"My Claims"),
                new LinkMenuViewModel(Section.Benefits,"My Benefits"),
                new LinkMenuViewModel(Section.Costs,"My Costs & Balances")};

            // Forms is appended after the fixed links, so it always sits before Log Out, which is
            // added next.
            if ((_subrogationFeatureFlag?.FlagIsEnabled) ?? false)
            {
                _menuItems.Add(new LinkMenuViewModel(Section.Forms, "Forms"));
            }

            // Login-dependent items go at the ends: the account or log-in entry at index 0, and
            // Log Out last.
            if (AppSession.LoggedIn)
            {
                _menuItems.Insert(0, new UserMenuViewModel(Section.User, "My Account"));
                _menuItems.Add(new LogoutMenuViewModel(Section.Logout, "Log Out"));
            }
            else
            {
                _menuItems.Insert(0, new LoginMenuViewModel(Section.Login, "Log in for a better app experience »"));
            }
        }


        /// <summary>
        ///     Build the main hamburger menu.
        /// </summary>
        public void BuildMenu()
        {
            // Always starts with the log-in item, whatever the session state; RebuildMenu later
            // swaps it for My Account and Log Out. With the flag off the list has 9 items, ending
            // with the full-site link.
            _menuItems = new List<MenuViewModel>{     new LoginMenuViewModel(Section.Login, "Log in for a better app experience »"),
                new LinkMenuViewModel(Section.Home, "Home"),
                new LinkMenuViewModel(Section.FindDoctor,"Find a Doctor"),
                new LinkMenuViewModel(Section.IdCard,"My ID Card"),
                new LinkMenuViewModel(Section.Claims,"My Claims"),
                new LinkMenuViewModel(Section.Benefits,"My Benefits"),
                new LinkMenuViewModel(Section.Costs,"My Costs & Balances"),
                new LinkMenuViewModel(Section.UrgentCare, "Urgent Care")
            };

            if ((_subrogationFeatureFlag?.FlagIsEnabled) ?? false)
            {
                _menuItems.Add(new LinkMenuViewModel(Section.Forms, "Forms"));
            }

            _menuItems.Add(new LinkMenuViewModel(Section.FullSite, "healthplan.example"));


            // Maps sections to page titles. Urgent Care and the full-site link have no entry, so
            // looking them up in this dictionary by indexer throws.
            TitleDictionary = new Dictionary<Section, string>
            {
                {Section.Home, "Home" },
                {Section.FindDoctor, "Find a Doctor" },
                {Section.Benefits, "My Benefits" },
                {Section.IdCard, "My ID Card" },
                {Section.Claims, "My Claims" },
                {Section.Costs, "Costs and Balances" },
                {Section.Login, "Log In" },
                {Section.User, "My Account" },
            };

            if ((_subrogationFeatureFlag?.FlagIsEnabled) ?? false)
            {
                TitleDictionary.Add(Section.Forms, "Forms");
            }
        }


        public void BuildDashboardMenu()
        {
            // The dashboard menu has no Home, account, log-in or log-out items; the flag is read
            // from AppConfig here rather than from the field copied at construction.
            _menuItems = new List<MenuViewModel>{
                new LinkMenuViewModel(Section.FindDoctor,"Find a Doctor"),
                new LinkMenuViewModel(Section.IdCard,"My ID Card"),
                new LinkMenuViewModel(Section.Claims,"My Claims"),
                new LinkMenuViewModel(Section.Benefits,"My Benefits"),
                new LinkMenuViewModel(Section.Costs,"My Costs & Balances")};

            if ((_appConfig.SubrogationFeatureFlag?.FlagIsEnabled) ?? false)
            {
                _menuItems.Add(new LinkMenuViewModel(Section.Forms, "Forms"));
            }

            // The secondary menu holds 7 fixed items for settings, help and legal pages; it does
            // not change with login state or flags.
            _subMenuitems = new List<MenuViewModel> {new LinkMenuViewModel(Section.Settings, "Settings"),new LinkMenuViewModel(Section.ContactUs,"Contact Us"), new LinkMenuViewModel(Section.Language,"Language Assistance"),  new LinkMenuViewModel(Section.Help,"Help"),
                 new LinkMenuViewModel(Section.Faq,"FAQ"), new LinkMenuViewModel(Section.NonDiscrimination, "Nondiscrimination Notice"),
                new LinkMenuViewModel(Section.FullSite, "healthplan.example")};
        }
        #endregion


        /// <summary>
        /// Runs on the main thread without being awaited, so the list may not be updated yet when
        /// this method returns. When logged in, any existing My Account item is removed and a new
        /// one is inserted at index 0. If none exists, FirstOrDefault gives null, IndexOf returns
        /// -1, and only the insert happens.
        /// </summary>
        public void UpdateMenuForMemberSummary()
        {
            MainThread.InvokeOnMainThreadAsync(() =>
            {

                //swap out the button to view profile for the MemberSummaryContext
                if (AppSession.LoggedIn)
                {
                    MenuViewModel loginMenuItem = _menuItems.FirstOrDefault(a => a is UserMenuViewModel);
                    Int32 index = _menuItems.IndexOf(loginMenuItem);
                    if (index > -1)
                    {
                        _menuItems.RemoveAt(index);
                    }
                    _menuItems.Insert(0,
                        new UserMenuViewModel(Section.User,
                            "My Account"));
                }
            });
        }

        /// <summary>
        /// Logs the call, then queues RebuildMenu on the main thread without waiting for it, so the
        /// list is edited on the UI thread that bound views read from.
        /// </summary>
        public void UpdateMenuForLogin(Boolean loggedIn)
        {
            Dradanor.Mobile.App.Core.ApplicationObjects.ExtensionMethods.LogInfo("BaseViewModel.UpdateMenuForLogin");
            MainThread.InvokeOnMainThreadAsync(() =>
             {
                 RebuildMenu(loggedIn);
             });
        }

        /// <summary>
        /// Idempotent swap between logged-in and logged-out menus. Example: a 9-item BuildMenu list
        /// given true loses the log-in item (8), gains My Account at index 0 (9) and Log Out at the
        /// end after the full-site link (10). A second call changes nothing, and false reverses the
        /// swap.
        /// </summary>
        public void RebuildMenu(Boolean loggedIn)
        {
            // Each FirstOrDefault returns null when no matching item exists; IndexOf(null) then
            // returns -1 because the list holds no null items, so the removal is skipped.
            if (loggedIn)
            {
                MenuViewModel loginMenuItem = _menuItems.FirstOrDefault(a => a is LoginMenuViewModel);
                Int32 index = _menuItems.IndexOf(loginMenuItem);
                if (index != -1)
                {
                    _menuItems.RemoveAt(index);
                }

                var userMenu = _menuItems.FirstOrDefault(a => a is UserMenuViewModel);

                if (userMenu == null)
                {
                    _menuItems.Insert(0, new UserMenuViewModel(Section.User, "My Account"));
                }

                //check to see if the Logoff button exists and add if it doesn't
                var logoutMenu = _menuItems.FirstOrDefault(a => a is LogoutMenuViewModel);
                if (logoutMenu == null)
                {
                    _menuItems.Add(new LogoutMenuViewModel(Section.Logout, "Log Out"));
                }
            }
            else
            {
                //remove logoff button if it exists
                MenuViewModel logoutMenuItem = _menuItems.FirstOrDefault(a => a is LogoutMenuViewModel);
                Int32 logoutIndex = _menuItems.IndexOf(logoutMenuItem);
                if (logoutIndex != -1)
                {
                    _menuItems.RemoveAt(logoutIndex);
                }

                //check to see if the User button exists and remove it
                MenuViewModel UserMenuItem = _menuItems.FirstOrDefault(a => a is UserMenuViewModel);
                int loginIndex = _menuItems.IndexOf(UserMenuItem);
                if (loginIndex != -1)
                {
                    _menuItems.RemoveAt(loginIndex);
                }


                var loginMenu = _menuItems.FirstOrDefault(a => a is LoginMenuViewModel);
                if (loginMenu == null)
                {
                    _menuItems.Insert(0, new LoginMenuViewModel(Section.Login, "Log in for a better app experience »"));
                }
            }
        }

        /// <summary>
        /// Alias members share numbers with earlier ones, for example Provider equals FindDoctor
        /// and Account equals User, so a switch case on the original name also handles the alias.
        /// </summary>
        public enum Section
        {
            Unknown,
            Home,
            FindDoctor,
            Claims,
            Benefits,
            Costs,
            UrgentCare,
            User,
            Login,
            Logout,
            Settings,
            ContactUs,
            Help,
            Faq,
            FullSite,
            NonDiscrimination,
            Language,
            SymptomChecker,
            IdCard,
            InjuryorIllness,
            Forms,
            /// <summary>
            /// These members, like Unknown and SymptomChecker, have no case in
            /// SelectMenuItemSection; selecting one navigates nowhere but still resets
            /// IsLoginStart.
            /// </summary>
            MyBenefits, BenefitsSearch, Dependents, PreAuth, Prescriptions, BenefitsSummary, FindAProvider, PlanDocuments,
            Provider = FindDoctor, IDCards = IdCard, CostsAndBalances = Costs, Account = User, NeedHelp = Help
        }

        /// <summary>
        /// Wraps the section in a bare MenuViewModel so code-driven navigation follows the same
        /// path as a tapped menu item.
        /// </summary>
        public async Task ShowSection(Section item)
        {
            Dradanor.Mobile.App.Core.ApplicationObjects.ExtensionMethods.LogInfo("BaseViewModel.ShowSection");
            await ExecuteSelectMenuItemCommand(new MenuViewModel { Section = item });
        }

        /// <summary>
        /// Target of SelectMenuItemCommand; only the item's Section is used.
        /// </summary>
        public async Task ExecuteSelectMenuItemCommand(MenuViewModel item)
        {
            Dradanor.Mobile.App.Core.ApplicationObjects.ExtensionMethods.LogInfo("BaseViewModel.ExecuteSelectMenuItemCommand");
            await SelectMenuItemSection(item.Section);
        }

        /// <summary>
        /// Central router from a section to navigation, a browser page, login or logout. Most
        /// in-app pages go through ShowViewModelIfServiceAvailable, so availability and login rules
        /// apply to them. Settings, User and Faq navigate directly.
        /// </summary>
        public async Task SelectMenuItemSection(Section section)
        {
            switch (section)
            {
                case Section.Home:
                    // Home is navigated with a NavigationMode value of ClearStack passed as a
                    // bundle parameter, unlike the other sections.
                    var bundle = new MvxBundle(new Dictionary<string, string>() { { "NavigationMode", "ClearStack" } });
                    await _navigationService.Navigate<HomeViewModel>(bundle);
                    break;
                case Section.FindDoctor:
                    await ShowViewModelIfServiceAvailable<ProviderSearchViewModel>(ServiceAvailability.ServiceType.Provider);
                    break;
                case Section.Benefits:
                    await ShowViewModelIfServiceAvailable<BenefitsViewModel>(ServiceAvailability.ServiceType.Benefits);
                    break;
                case Section.IdCard:
                    await ShowViewModelIfServiceAvailable<IdCardViewModel>(ServiceAvailability.ServiceType.IdCard);
                    break;
                case Section.Claims:
                    await ShowViewModelIfServiceAvailable<ClaimsViewModel>(ServiceAvailability.ServiceType.Claims);
                    break;
                case Section.Forms:
                    await ShowViewModelIfServiceAvailable<FormsViewModel>(ServiceAvailability.ServiceType.Forms);
                    break;
                case Section.Costs:
                    await ShowViewModelIfServiceAvailable<CostsAndBalancesViewModel>(ServiceAvailability.ServiceType.CostsBalances);
                    break;
                case Section.UrgentCare:
                    await ShowViewModelIfServiceAvailable<UrgentCareViewModel>(ServiceAvailability.ServiceType.UrgentCare);
                    break;
                case Section.Settings:
                    await _navigationService.Navigate<AppSettingsViewModel>();
                    break;
                case Section.Login:
                    // If the login service is flagged down, an unavailable message is published
                    // and the method returns before the IsLoginStart reset at the end.
                    if (!IsLoginServiceAvailable())
                    {
                        PublishServiceUnavailableMessage(ServiceAvailability.ServiceType.LogIn);
                        return;
                    }

                    await _webAuth.CheckOAuthCacheAsync();

                    break;
                case Section.Logout:
                    // Logout only clears the session through AppSession; this branch does not
                    // navigate or rebuild the menu.
                    AppSession.Logout();

                    break;
                case Section.User:
                    await _navigationService.Navigate<AccountViewModel>();
                    break;

                case Section.Faq:
                    await _navigationService.Navigate<FaqDashboardViewModel>();
                    break;
                case Section.Help:
                    // The help URL is obtained asynchronously from AppConfig before the browser
                    // opens.
                    await Browser.OpenAsync(await _appConfig.AppHelpUrl());
                    break;
                case Section.Language:
                    await Browser.OpenAsync(_appConfig.OtherLanguagesUrl);
                    break;
                case Section.NonDiscrimination:
                    await Browser.OpenAsync(_appConfig.NonDiscriminationUrl);
                    break;
                case Section.FullSite:
                    await Browser.OpenAsync(_appConfig.PublicSiteUrl);
                    break;
                case Section.ContactUs:
                    await ShowViewModelIfServiceAvailable<ContactUsDashboardViewModel>(ServiceAvailability.ServiceType.ContactUs);
                    break;
                case Section.InjuryorIllness:
                    await Browser.OpenAsync(_appConfig.InjuryorIllnessUri);
                    break;

            }
            // Runs after every case except the Login early return, including sections with no
            // case.
            AppSession.IsLoginStart = false;
        }

        /// <summary>
        /// Get Section by MainPage ViewMode . Type
        /// </summary>
        public Section GetSectionForViewModelType(Type type) => _mapViewModelToSection[type];



        #region Commands

        /// <summary>
        /// Created on first access and cached, so bindings reuse one command instance.
        /// </summary>
        public ICommand SelectMenuItemCommand => _selectMenuItemCommand ?? (_selectMenuItemCommand =
                                                     new MvxAsyncCommand<MenuViewModel>(
                                                         ExecuteSelectMenuItemCommand));

        private MvxAsyncCommand<MenuViewModel> _selectMenuItemCommand;

        public void NavigateHome()
        {
            // Publishes a message instead of navigating; the false argument is passed to whichever
            // subscriber handles going home.
            MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new NavigateHomeMessage(this, false));
        }

        public async Task DoClose()
        {
            await _navigationService.Close(this);
        }

        public async Task DoInjuryorIllnessCommand()
        {
            await Browser.OpenAsync(_appConfig.InjuryorIllnessUri);
        }
        #endregion

        #region navigation helper methods

        /// <summary>
        /// Delegates to the aggregate service's browser service, not to MAUI Browser as the other
        /// methods here do.
        /// </summary>
        public void ShowWebPage(string url) => _aggregateService.WebBrowserService.OpenWebPage(url);

        /// <summary>
        /// Navigate to a ViewModel after ensuring the service type is currently online (via AppSession).
        /// </summary>
        protected async Task ShowViewModelIfServiceAvailable<T, TParam>(ServiceAvailability.ServiceType type, object param = null) where T : MvxViewModel<TParam>
        {
            // This overload does not start login or check LoggedIn; it only blocks protected
            // targets while the login service is down. A non-null param must be castable to
            // TParam, or the cast throws InvalidCastException.
            if (IsProtected<T>() && !IsLoginServiceAvailable())
            {
                PublishServiceUnavailableMessage(ServiceAvailability.ServiceType.LogIn);
                return;
            }

            if (IsServiceAvailable(type))
            {
                if (param == null)
                {
                    await _navigationService.Navigate<T>();
                }
                else
                {
                    await _navigationService.Navigate<T, TParam>((TParam)param);
                }

            }
            else
            {
                PublishServiceUnavailableMessage(type);
            }
        }

        /// <summary>
        /// For these five types, a logged-out user is sent through the login flow first, and the
        /// check below still needs AppSession.LoggedIn to be true afterwards. Example: a logged-out
        /// user picks Claims; if login has not completed when the awaited call returns, the method
        /// ends without navigating or publishing any message.
        /// </summary>
        protected async Task ShowViewModelIfServiceAvailable<T>(ServiceAvailability.ServiceType type) where T : MvxViewModel
        {
            // Resets IsLoginStart itself, since this early return skips the reset done further
            // down.
            if (IsProtected<T>() && !IsLoginServiceAvailable())
            {
                AppSession.IsLoginStart = false;
                PublishServiceUnavailableMessage(ServiceAvailability.ServiceType.LogIn);
                return;
            }

            // Unknown is grouped with the member pages here, so an unknown service type also
            // triggers the login flow.
            if (type == ServiceAvailability.ServiceType.Claims || type == ServiceAvailability.ServiceType.IdCard || type == ServiceAvailability.ServiceType.Unknown || type == ServiceAvailability.ServiceType.CostsBalances || type == ServiceAvailability.ServiceType.Benefits)
            {
                await ShowLoginViewModel();
            }

            // Cleared before the availability check, so it is reset whether or not navigation
            // follows.
            AppSession.IsLoginStart = false;
            if (IsServiceAvailable(type))
            {
                // Provider is handled before the login check, so Find a Doctor opens for
                // logged-out users too; a global flag chooses between the browser-based search and
                // the native ProviderSearchViewModel.
                if (type == ServiceAvailability.ServiceType.Provider)
                {
                    // update Find a dr (use native provider search or web provider search)
                    FeatureFlag? flag = await MvvmCross.Mvx.IoCProvider.Resolve<IFeatureFlagsService>().GetFeatureFlag(FeatureFlagType.UseSapphireProviderSearch);

                    if (flag?.FlagIsEnabled == true)
                    {
                        await ShowSapphireProviderSearch();
                    }
                    else
                    {
                        await _navigationService.Navigate<T>();
                    }

                    return;

                }

                // ContactUs, Forms and UrgentCare open without login; any other available type
                // opens only when logged in.
                if (AppSession.LoggedIn || ServiceAvailability.ServiceType.ContactUs.Equals(type))
                {
                    await _navigationService.Navigate<T>();
                }
                else if (ServiceAvailability.ServiceType.Forms.Equals(type) || ServiceAvailability.ServiceType.UrgentCare.Equals(type))
                {
                    // Takes the same navigation as the branch above; it differs only in the
                    // condition that reaches it.
                    await _navigationService.Navigate<T>();
                }
            }
            else
            {
                PublishServiceUnavailableMessage(type);
            }
        }
        #endregion
        #region Availability utility functions
        /// <summary>
        /// Returns whether or not this is a view model that requires a user to be logged in
        /// We're making a few exceptions to this, when we aren't, but in general
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>True if is a protected, non login view model</returns>
        public bool IsProtected<T>() where T : MvxViewModel => typeof(ProtectedViewModel).IsAssignableFrom(typeof(T));

        /// <summary>
        /// Checks whether the Login status is up (these buttons are always available)
        /// </summary>
        /// <returns>True if the Login service is up </returns>
        public bool IsLoginServiceAvailable() => IsServiceAvailable(ServiceAvailability.ServiceType.LogIn);

        /// <summary>
        /// Send message to say that service is unavailable.  Lets us update views automatically from this one method
        /// </summary>
        /// <param name="serviceType">Type of service flagged as unavailable </param>

        public void PublishServiceUnavailableMessage(ServiceAvailability.ServiceType serviceType)
        {
            // Title and body come from the first entry in the session's availability list whose
            // type matches; the service type is also sent so subscribers can tell which feature is
            // down.
            var serviceName = AppSession.ServiceAvailability.Services
                .FirstOrDefault(service => service.ServiceType == serviceType);
             Messenger.Publish(new ServiceUnavailableMessage(this)
                 {Title = serviceName.MessageHeader, Message = serviceName.MessageBody, ServiceType = serviceType });
           
        }

        /// <summary>
        /// See if the service is flagged as down
        /// </summary>
        /// <param name="serviceType">Service being checked</param>
        /// <returns>True if available, false otherwise</returns>
        public bool IsServiceAvailable(ServiceAvailability.ServiceType serviceType)
        {
            // Treats everything as available when the availability model, its list or the matching
            // entry is missing. For example, with a list holding only Claims marked unavailable,
            // Claims returns false and IdCard returns true.
            if (AppSession.ServiceAvailability == null || AppSession.ServiceAvailability.Services == null)
                return true;

            var serviceName = AppSession.ServiceAvailability.Services
                .FirstOrDefault(s => s.ServiceType == serviceType);

            return serviceName == null || serviceName.Available;
        }

        /// <summary>
        /// Null-conditional access returns null when there is no model, no list or no match, rather
        /// than throwing.
        /// </summary>
        public ServiceAvailability.Service GetService(ServiceAvailability.ServiceType type) =>
            ServiceAvailabilityModel?.Services?.FirstOrDefault(s => s.ServiceType.Equals(type));

        /// <summary>
        /// Returns a service availability model (holds the available services)
        /// </summary>
        /// <returns></returns>

        public async Task GetServiceAvailabilityModel()
        {
            // Fetches a fresh availability model and stores it in AppSession, so every view model
            // that reads the session sees it. On failure the error is logged and the previous
            // model stays in place.
            IServiceAvailabilityService sam = MvvmCross.Mvx.IoCProvider.Resolve<IServiceAvailabilityService>();
            try
            {
                AppSession.ServiceAvailability = await sam.GetServiceAvailabilityModel();
                await RaisePropertyChanged(()=> ServiceAvailabilityModel);
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Error, e);
            }
        }

        /// <summary>
        /// Reads through to AppSession; the property-changed raise in GetServiceAvailabilityModel
        /// tells bindings to read it again.
        /// </summary>
        public ServiceAvailabilityModel? ServiceAvailabilityModel => AppSession?.ServiceAvailability;

        #region Loading states + messenger

        /// <summary>
        /// Loading overlays are driven by messenger messages, so whichever view subscribes shows or
        /// hides them, not this view model.
        /// </summary>
        protected void ShowLoadingMessage(string title = "Loading...")
        {
            MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new LoadingMessage(this, true, title) );
        }

        protected void HideLoadingMessage()
        {
            MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new LoadingMessage(this, false, "Loading..."));
        }

        /// <summary>
        /// Clears busy before publishing, so subscribers to DataLoadedMessage already see IsBusy as
        /// false.
        /// </summary>
        protected void DoneLoading(bool loaded)
        {
            IsBusy = false;
            MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new DataLoadedMessage(this, loaded));
        }

        #endregion
        #endregion

        /// <summary>
        /// A new binder is built on each access and keyed by the runtime type name, so each derived
        /// view model reads text from its own namespace.
        /// </summary>
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(Constants.GeneralNamespace, GetType().Name);
        public IMvxLanguageBinder SharedTextSource => new MvxLanguageBinder(Constants.GeneralNamespace, Constants.Shared);

        /// <summary>
        /// Starts the OAuth cache check only for logged-out users; a logged-in session returns at
        /// once.
        /// </summary>
        public async Task ShowLoginViewModel()
        {
            if (!AppSession.LoggedIn)
                await CheckAuth();
        }

        /// <summary>
        /// Checks the cached OAuth session and starts the login flow.
        /// </summary>
        /// <returns>A task that does not return a value</returns>

        public async Task CheckAuth() => await _webAuth.CheckOAuthCacheAsync();

        #region Common navigation

        private MvxAsyncCommand _helpCommand;

        /// <summary>
        /// Cached after first access, like SelectMenuItemCommand.
        /// </summary>
        public ICommand HelpCommand => _helpCommand ?? (_helpCommand = new MvxAsyncCommand(DoHelp));

        public async Task DoHelp()
        {
            await Browser.OpenAsync(await _appConfig.AppHelpUrl());
        }

        private MvxAsyncCommand _homeCommand;

        public ICommand HomeCommand => _homeCommand ?? new MvxAsyncCommand(DoHome);

        /// <summary>
        /// Goes to MainViewModel with no bundle, unlike Section.Home, which goes to HomeViewModel
        /// and clears the stack.
        /// </summary>
        public async Task DoHome()
        {
            await _navigationService.Navigate<MainViewModel>();
        }

        private MvxAsyncCommand _accountCommand;

        public ICommand AccountCommand => _accountCommand ?? new MvxAsyncCommand(DoAccount);

        /// <summary>
        /// Navigates straight to the account page with no login or availability check.
        /// </summary>
        public async Task DoAccount()
        {
            await _navigationService.Navigate<AccountViewModel>();
        }

        /// <summary>
        /// Opens ContactUsViewModel, while the menu's ContactUs section opens
        /// ContactUsDashboardViewModel. Both open without login when the service is available.
        /// </summary>
        public async Task DoContactUs()
        {
            await ShowViewModelIfServiceAvailable<ContactUsViewModel>(ServiceAvailability.ServiceType.ContactUs);
        }

        public async Task DoFaq()
        {
            await _navigationService.Navigate<FaqViewModel>();
        }

        public async Task DoSettings()
        {
            await _navigationService.Navigate<AppSettingsViewModel>();
        }

        /// <summary>
        /// Opens the plan-shopping URL from AppConfig in the system browser.
        /// </summary>
        public async Task DoGetQuote()
        {
            await Browser.OpenAsync(_appConfig.FindAPlanUrl);
        }

        public async Task DoLanguage()
        {
            await Browser.OpenAsync(_appConfig.OtherLanguagesUrl);
        }

        public async Task DoNondiscrimniation()
        {
            await Browser.OpenAsync(_appConfig.NonDiscriminationUrl);
        }

        /// <summary>
        /// Shows registration inside an in-app web view with sharing turned off.
        /// </summary>
        public async Task DoActivateAccount()
        {
            await _navigationService.Navigate<SimpleWebViewModel, SimpleWebViewModelObject>(new SimpleWebViewModelObject()
            {
                Url = "https://www.healthplan.example/AccountManagement/Registration/RegistrationMain.aspx",
                Title = "Register",
                Shareable = false,
                ActionItems = true
            });
        }

        private MvxAsyncCommand _logoutCommand;

        /// <summary>
        /// Cached after first access; runs DoLogout.
        /// </summary>
        public ICommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new MvxAsyncCommand(DoLogout));

        /// <summary>
        /// Runs AppSession.Logout on a thread-pool thread through Task.Run, whereas the Logout menu
        /// section calls it on the calling thread.
        /// </summary>
        private async Task DoLogout()
        {
            await Task.Run(() =>
            {
                AppSession.Logout();
            });
        }

        /// <summary>
        /// Direct navigation to the group claims page, with no availability check.
        /// </summary>
        public async Task GoToGroupClaims()
        {
            await _navigationService.Navigate<ClaimGroupViewModel>();
        }

        /// <summary>
        /// Opens the options menu page through the navigation service, with no login or
        /// availability check.
        /// </summary>
        public async Task ShowOptionsMenu()
        {
            await _navigationService.Navigate<OptionsMenuViewModel>();
        }
        #endregion
    }
}

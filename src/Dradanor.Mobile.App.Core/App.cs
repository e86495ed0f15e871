/*
 * Bootstraps the MvvmCross application. The constructors register the error and logging singletons
 * and record the OS type, both in an instance field and in a static property. The framework calls
 * Initialize, which loads the messenger plugin and registers in the IoC container the services,
 * mappers, boundary adapters, proxies, the JSON converter, the text provider and the factories.
 * InitializeText runs before GeneralPresenter is constructed and registered. The recorded OS type
 * then decides which view model the app starts on.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Json;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.JsonLocalization;

using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Services;
using Dradanor.Mobile.App.Core.Proxies;
using Dradanor.Mobile.App.Core.Factories;
using Dradanor.Mobile.App.Core.Mappers;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using Dradanor.Mobile.App.Core.Mappers.Provider;
using Dradanor.Mobile.App.Core.BoundaryAdapters;
using Dradanor.Mobile.App.Core.Interfaces.Proxies;
using Dradanor.Mobile.App.Core.Interfaces.Factories;
using Dradanor.Mobile.App.Core.Interfaces.Logging;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Services.Settings;
using Dradanor.Mobile.App.Core.Services.Helpers;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.ViewModels.VersionCheck;

namespace Dradanor.Mobile.App.Core
{
    public class App : MvxApplication
    {
        /// <summary>
        /// Read by Initialize to pick the start view model. CurrentOS exposes the same value
        /// statically and holds whatever the most recently constructed App set.
        /// </summary>
        private readonly OsType _osType;
        public static OsType CurrentOS { get; private set; }
        /// <summary>
        /// Two-letter ISO language codes. Any UI culture whose two-letter name is not listed here
        /// falls back to "en" in InitializeText.
        /// </summary>
        private readonly string[] _supportLanguages = new[] { "es", "en", "fr" };

        /// <summary>
        /// Registers error reporting and logging before anything else. The OS defaults to Other,
        /// which Initialize's default branch maps to HomeViewModel.
        /// </summary>
        public App()
        {
            InitializeErrorSystem();
            InitializeLoggingSystem();

            _osType = OsType.Other;
            CurrentOS = _osType;
        }

        public App(OsType type)
        {
            InitializeErrorSystem();
            InitializeLoggingSystem();
            _osType = type;
            CurrentOS = type;
        }

        /// <summary>
        /// Adds no work of its own; it only awaits the base startup.
        /// </summary>
        public async override System.Threading.Tasks.Task Startup()
        {
            await base.Startup();
        }

        public override void Initialize()
        {
            Mvx.IoCProvider.Resolve<IMvxPluginManager>().EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>(true);

            #region Add our custom objects to the IoC
            // Registers every creatable type in this assembly whose name ends in "Service" against
            // all of its interfaces, as a lazy singleton.
            CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();

            // AppConfig and AppSession are created eagerly here and resolved by their concrete
            // types.
            Mvx.IoCProvider.RegisterSingleton(new AppConfig());
            Mvx.IoCProvider.RegisterSingleton(new AppSession());

            InitializeText();
            Mvx.IoCProvider.ConstructAndRegisterSingleton<GeneralPresenter, GeneralPresenter>();
            Mvx.IoCProvider.RegisterSingleton(new ValidationUtility());

            Mvx.IoCProvider.RegisterType<IConnectivityService, ConnectivityService>();
            Mvx.IoCProvider.RegisterType<IBusinessService, BusinessService>();

            // View Models
            Mvx.IoCProvider.RegisterType<IVersionCheckViewModel, VersionCheckViewModel>();

            Mvx.IoCProvider.RegisterType<IHttpResponseFactory, HttpResponseFactory>();

            //Mappers
            Mvx.IoCProvider.RegisterType<IMapper<IList<CoinsuranceModel>, CostResponse>, Mappers.CoinsuranceBoundaryMapper>();
            // IoCConstruct builds the adapter immediately, so everything its constructor needs
            // must already be registered by this point.
            Mvx.IoCProvider.RegisterSingleton<IHttpClient>(Mvx.IoCProvider.IoCConstruct<BusinessServiceHttpClientBoundaryAdpater>());

            Mvx.IoCProvider.RegisterType<IMapper<IList<CopayModel>, CostResponse>, Mappers.CoPayBoundaryMapper>();

            Mvx.IoCProvider.RegisterType<IMapper<IList<DeductibleModel>, CostResponse, BenefitType>, Mappers.DeductibleBoundaryMapper>();

            Mvx.IoCProvider.RegisterType<IMapper<IList<OutOfPocketModel>, CostResponse>, Mappers.OutOfPocketBoundaryMapper>();
            Mvx.IoCProvider.RegisterType<IMapper<Models.CostAndBalances.HealthReimbursementArrangementModel, CostResponse>, Mappers.HealthReimbursementArrangementBoundaryMapper>();
            Mvx.IoCProvider.RegisterType<IMapper<PagedSearchQuery, ProviderSearchModel>, PagedSearchQueryMapper>();

            // Boundary Adapters
            Mvx.IoCProvider.RegisterType<ICostsServiceBoundaryAdapter, CostsServiceBoundaryAdapter>();

            // Proxies
            Mvx.IoCProvider.RegisterType<IPortalsPublicBusinessServiceProxy, PortalsPublicBusinessServiceProxy>();
            Mvx.IoCProvider.RegisterType<ICostsProxy, CostsProxy>();

            // JSON serialization library
            Mvx.IoCProvider.RegisterType<IMvxJsonConverter, MvxJsonConverter>();

            // Aggregate Service
            Mvx.IoCProvider.RegisterType<IAggregateService, AggregateService>();
            Mvx.IoCProvider.RegisterType<IFeatureFlagsService, FeatureFlagsService>();

            // Runs after every registration above.
            DependencyInjectionExtraServices.InitializeServiceCollection();
            #endregion

            // Droid starts on MainViewModel and IPad on HomeDashboardViewModel. IPhone, Other and
            // any other value start on HomeViewModel.
            switch (_osType)
            {
                case OsType.Droid:
                    RegisterAppStart<MainViewModel>();
                    break;
                case OsType.IPad:
                    RegisterAppStart<HomeDashboardViewModel>();
                    break;
                case OsType.IPhone:
                    RegisterAppStart<HomeViewModel>();
                    break;
                default:
                    RegisterAppStart<HomeViewModel>();
                    break;
            }
        }

        /// <summary>
        /// A single ErrorApplicationObject backs both interfaces, so resolving either one returns
        /// the same instance.
        /// </summary>
        private static void InitializeErrorSystem()
        {
            var errorApplicationObject = new ErrorApplicationObject();
            Mvx.IoCProvider.RegisterSingleton<IErrorReporter>(errorApplicationObject);
            Mvx.IoCProvider.RegisterSingleton<IErrorSource>(errorApplicationObject);
        }

        /// <summary>
        /// Called from the constructors, so ILogReporter is available before Initialize runs.
        /// </summary>
        private static void InitializeLoggingSystem()
        {
            var logApplicationObject = new LogApplicationObject();
            Mvx.IoCProvider.RegisterSingleton<ILogReporter>(logApplicationObject);
        }

        private void InitializeText()
        {
            var builder = new TextProviderBuilder();
            var lang = CultureInfo.CurrentUICulture;

            // check to see if our language is present, if not we set it to English
            var appLanguage = _supportLanguages.Any(a => a == lang.TwoLetterISOLanguageName) ? lang.TwoLetterISOLanguageName : "en";
            // For example, a UI culture of fr-CA gives "fr", which is supported and loaded. A
            // culture of de-DE gives "de", which is not listed, so "en" is loaded instead.
            builder.LoadResources(appLanguage);
            // The builder and its TextProvider are registered separately, each as its own
            // singleton.
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProviderBuilder>(builder);
            Mvx.IoCProvider.RegisterSingleton(builder.TextProvider);

            // Factories
            Mvx.IoCProvider.RegisterType<IViewModelFactory, ViewModelFactory>();
            // These factories are registered here, so they are in place before GeneralPresenter is
            // constructed in Initialize.
            Mvx.IoCProvider.RegisterType<ITextSourceFactory, TextSourceFactory>();
        }
    }
}

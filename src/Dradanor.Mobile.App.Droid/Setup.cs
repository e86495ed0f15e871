/*
 * Configures the Android side of an MvvmCross app: it creates the shared Core.App for Android,
 * fills the IoC container in two phases around the base setup, and pairs view models with views by
 * name. First-chance registration adds JSON, resource-loading and browser services. Last-chance
 * registration runs after the base step and adds platform services, a chain of version-check
 * handlers, certificate pinning and HTTP header values, then writes two feature flags into the
 * shared AppConfig. Later registrations resolve earlier ones, so the order inside
 * InitializeLastChance matters. Two activities follow: a splash launcher and a web-authentication
 * callback target.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Text;
using Android.Telephony;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Factories;
using Dradanor.Mobile.App.Core.Handlers;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Device;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using Dradanor.Mobile.App.Core.Interfaces.Help;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Interfaces.Settings;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Settings;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Droid.ApplicationObjects;
using Dradanor.Mobile.App.Droid.Builders;
using Dradanor.Mobile.App.Droid.Factories;
using Dradanor.Mobile.App.Droid.Handlers;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Pinning;
using Dradanor.Mobile.App.Droid.Services;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Json;
using MvvmCross.Plugin.ResourceLoader.Platforms.Android;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Droid
{
    public class Setup : MvxAndroidSetup<Core.App>
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            // The shared app is told it runs on Android, so platform-dependent logic in the core
            // can branch on it.
            return new Core.App(Core.OsType.Android);
        }

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            // These two singletons are registered ahead of the base first-chance step; the browser
            // service is added only after it.
            Mvx.IoCProvider.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(new MvxAndroidResourceLoader());

            base.InitializeFirstChance(iocProvider);

            // Registered as a factory, so the WebBrowserService is built on first resolve, using
            // the application context rather than an activity.
            Mvx.IoCProvider.RegisterSingleton<IWebBrowserService>(() => new WebBrowserService(global::Android.App.Application.Context));
        }

        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            // The base step runs first so that registrations it makes, such as AppConfig, can be
            // resolved below.
            base.InitializeLastChance(iocProvider);

            var appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
            // IoCConstruct builds each service immediately and resolves its constructor
            // dependencies now, so each dependency must already be registered at this point.
            Mvx.IoCProvider.RegisterSingleton<IHelpConfig>(Mvx.IoCProvider.IoCConstruct<HelpConfig>());
            Mvx.IoCProvider.RegisterSingleton<ICookieService>(Mvx.IoCProvider.IoCConstruct<Services.DroidCookieService>());
            Mvx.IoCProvider.RegisterSingleton<ILocalDataService>(Mvx.IoCProvider.IoCConstruct<DroidLocalDataPreferenceService>());
            Mvx.IoCProvider.RegisterSingleton<ILogConfiguration>(Mvx.IoCProvider.IoCConstruct<DroidLogConfiguration>());
            Mvx.IoCProvider.RegisterSingleton<IDeviceConfig>(Mvx.IoCProvider.IoCConstruct<DeviceConfig>());
            Mvx.IoCProvider.RegisterSingleton<ITimerService>(Mvx.IoCProvider.IoCConstruct<DroidTimerService>());
            Mvx.IoCProvider.RegisterSingleton<ILocationServicesCheckerService>(Mvx.IoCProvider.IoCConstruct<DroidLocationServicesCheckerService>());
            Mvx.IoCProvider.RegisterSingleton<IRecentSearchService>(Mvx.IoCProvider.IoCConstruct<DroidRecentSearchService>());
            Mvx.IoCProvider.RegisterSingleton<IAppService>(Mvx.IoCProvider.IoCConstruct<DroidAppService>());
            Mvx.IoCProvider.RegisterSingleton<IEncodingService>(Mvx.IoCProvider.IoCConstruct<DroidEncodingService>());
            Mvx.IoCProvider.RegisterSingleton<ILocalFileSystemService>(Mvx.IoCProvider.IoCConstruct<DroidLocalFileSystemService>());
            Mvx.IoCProvider.RegisterSingleton<IIdCardService>(Mvx.IoCProvider.IoCConstruct<DroidIdCardService>());

            //Handler to validate if the App is in current Version, in case it is out of date,
            //if yes we will Show a message stop the processing and continue showing our Alert.
            Mvx.IoCProvider.RegisterType<IAlertBuilder, AlertBuilder>();

            // RegisterType with a factory creates a new handler on each resolve. The chain runs
            // MinimumAppVersionHandler, then CurrentAppVersionHandler, then OsVersionHandler, then
            // DefaultVersionHandler, and every link shares the alert builder type.
            Mvx.IoCProvider.RegisterType(() =>
            new OsVersionHandler(Mvx.IoCProvider.IoCConstruct<DefaultVersionHandler>(),
                Mvx.IoCProvider.Resolve<IAlertBuilder>()));

            // Each of the two Resolve calls runs the OsVersionHandler factory again, so this
            // handler receives two separate OsVersionHandler instances.
            Mvx.IoCProvider.RegisterType(() =>
            new CurrentAppVersionHandler(Mvx.IoCProvider.Resolve<OsVersionHandler>(),
                Mvx.IoCProvider.Resolve<OsVersionHandler>(),
                Mvx.IoCProvider.Resolve<IAlertBuilder>()));

            // Consumers that resolve IHandler<bool, VersionHandlerRequest> get
            // MinimumAppVersionHandler as the head of the chain.
            Mvx.IoCProvider.RegisterType<IHandler<bool, VersionHandlerRequest>>(() =>
            new MinimumAppVersionHandler(Mvx.IoCProvider.Resolve<CurrentAppVersionHandler>(),
                Mvx.IoCProvider.Resolve<OsVersionHandler>(),
                Mvx.IoCProvider.Resolve<IAlertBuilder>()));
            Mvx.IoCProvider.RegisterType<ICertificatePinningAlertFactory, CertificatePinningAlertFactory>();

            // Built eagerly, so ILocalFileSystemService, registered above, and the HTTP, business,
            // messenger and feature-flag services must all resolve here. The certificate list
            // comes from AppConfig.
            Mvx.IoCProvider.RegisterSingleton<ICertificatePinning>(new CertificatePinning(
                Mvx.IoCProvider.Resolve<ILocalFileSystemService>(),
                Mvx.IoCProvider.Resolve<IHttpClientService>(),
                Mvx.IoCProvider.Resolve<IBusinessService>(),
                appConfig.Certificates,
                Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>(),
				Mvx.IoCProvider.Resolve<IFeatureFlagsService>()));

            Mvx.IoCProvider.RegisterSingleton<ISessionTimeoutService>(new DroidSessionService(global::Android.App.Application.Context));

            // Registers the IHttpHeaderValueList singleton.
            InitializeHeaders();

            var appSession = Mvx.IoCProvider.Resolve<AppSession>();

            // Marks the shared session as a phone, matching the DeviceType sent in the headers.
            appSession.DeviceType = "Phone";
            Mvx.IoCProvider.RegisterSingleton<IWebAuth>(Mvx.IoCProvider.IoCConstruct<WebAuth>());

            try
            {
                var featureFlagService = Mvx.IoCProvider.Resolve<IFeatureFlagsService>();

                // Task.Run moves the async call off the calling thread before the blocking
                // GetResult. If the service resolves to null, awaiting the null task throws, and
                // the catch leaves both flags unchanged. If the first call throws, the second flag
                // is never fetched.
                appConfig.BypassCertificatePinningFeatureFlag = Task.Run(async () => await featureFlagService?.GetFeatureFlag(FeatureFlagType.EnableBypassCertificatePinning)!).GetAwaiter().GetResult();
                appConfig.SubrogationFeatureFlag = Task.Run(async () => await featureFlagService?.GetFeatureFlag(FeatureFlagType.EnableSubrogation)!).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                // Does not need to fail
            }
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);

            // Adds a custom "FocusText" binding target for EditText, backed by
            // MvxEditTextEditForBinding.
            registry.RegisterCustomBindingFactory<EditText>("FocusText", textView => new MvxEditTextEditForBinding(textView));
        }

        protected override IMvxAndroidViewsContainer CreateViewsContainer(Context applicationContext)
        {
            var viewsContainer = base.CreateViewsContainer(applicationContext);

            var viewModelAssembly = typeof(Core.ViewModels.MainViewModel).GetTypeInfo().Assembly;

            // Keys each view model by its name with the last "ViewModel" cut off, e.g.
            // "MainViewModel" gives "Main". ToDictionary throws if two creatable types share a
            // name.
            var viewModelsDictionary = viewModelAssembly.CreatableTypes().Where((t) => t.Name.EndsWith("ViewModel")).ToDictionary((t) => t.Name.Remove(t.Name.LastIndexOf("ViewModel", StringComparison.Ordinal)));

            var viewTypesAssembly = typeof(Views.Main.MainView).GetTypeInfo().Assembly;

            // The same stemming for views uses the last "View", e.g. "OverviewView" gives
            // "Overview", so it matches an "OverviewViewModel".
            var viewTypesDictionary = viewTypesAssembly.CreatableTypes().Where((t) => t.Name.EndsWith("View")).ToDictionary((t) => t.Name.Remove(t.Name.LastIndexOf("View", StringComparison.Ordinal)));

            foreach (var kvPair in viewModelsDictionary)
            {
                Type viewType;
                // A view model without a view of the same stem is skipped rather than registered.
                if (!viewTypesDictionary.TryGetValue(kvPair.Key, out viewType))
                    continue;

                viewsContainer.Add(kvPair.Value, viewType);
            }

            return viewsContainer;
        }

        void InitializeHeaders()
        {
            // The lookup can yield null, e.g. on devices without telephony, so the carrier falls
            // back to a placeholder on null or blank names.
            var telephonyManager = ApplicationContext.GetSystemService("phone") as TelephonyManager;
            string carrier = string.IsNullOrWhiteSpace(telephonyManager?.NetworkOperatorName) ? "No Carrier Available" : telephonyManager.NetworkOperatorName;
            // Example DeviceName: "Manufacturer: X, Device: Y, Cell Carrier: No Carrier Available"
            // when no carrier name is present.
            var httpHeaderValueList = new HttpHeaderValueList
            {
                AppVersion = Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion,
                OsType = "Android",
                DeviceName = $"Manufacturer: {(global::Android.OS.Build.Manufacturer)}, Device: {(global::Android.OS.Build.Device)}, Cell Carrier: {carrier}",
                DeviceModel = global::Android.OS.Build.Model,
                OsVersion = global::Android.OS.Build.VERSION.Release,
                DeviceType = "Phone",
                AppName = "DRADANOR"
            };

            Mvx.IoCProvider.RegisterSingleton<IHttpHeaderValueList>(httpHeaderValueList);
        }

        protected override IEnumerable<Assembly> ValueConverterAssemblies
        {
            get
            {
                var toReturn = base.ValueConverterAssemblies.ToList();
                // Adds the localization converter assembly to those the base setup scans for value
                // converters.
                toReturn.Add(typeof(MvxLanguageConverter).Assembly);
                return toReturn;
            }
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            var presenter = new CustomPresenter(MvxSetup.ViewAssemblies);
            // The presenter instance returned to MvvmCross is the same one registered as
            // ICustomPresenter, so code resolving that interface drives the active presenter.
            Mvx.IoCProvider.RegisterSingleton<ICustomPresenter>(presenter);
            return presenter;
        }

        protected override ILoggerProvider CreateLogProvider()
        {
            return new MironiaLoggerProvider();
        }

        protected override ILoggerFactory CreateLogFactory()
        {
            return new MironiaLoggerFactory();
        }

        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                // Adds the RecyclerView binding assembly to the view assemblies, so its view types
                // can be used in layouts.
                return new List<Assembly>(base.AndroidViewAssemblies)
                {
                    typeof(MvvmCross.DroidX.RecyclerView.MvxRecyclerView).Assembly
                };
            }
        }
    }

    /// <summary>
    /// Receives browser redirects for the custom scheme. The VIEW action and the Browsable category
    /// let links open it, NoHistory keeps it off the back stack, and the base class hands the
    /// result to the authenticator.
    /// </summary>
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { global::Android.Content.Intent.ActionView },
        Categories = new[]
        {
            global::Android.Content.Intent.CategoryDefault,
            global::Android.Content.Intent.CategoryBrowsable
        },
        DataScheme = "bcbslaapp")]
    public class WebAuthenticationCallbackActivity : Microsoft.Maui.Authentication.WebAuthenticatorCallbackActivity { }

    /// <summary>
    /// Launcher activity: it shows the splash layout while MvvmCross setup runs. NoHistory removes
    /// it once navigation leaves, and the orientation is locked to portrait.
    /// </summary>
    [Activity(Label = "DRADANOR", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", NoHistory = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashScreen : MvxStartActivity
    {
        public SplashScreen()
            : base(Resource.Layout.fragment_splash)
        {
        }
    }
}

// Stand-in for MvvmCross's Android setup: builds a fresh container and runs the app's setup hooks once per process (MvvmCross is not served here).
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Everything is built in one synchronous Initialize call on the caller's thread. MvvmCross
    /// instead splits setup into a primary phase and a secondary phase, and the secondary phase can
    /// run off the UI thread.
    /// </summary>
    public abstract class MvxAndroidSetup : MvvmCross.Core.MvxSetup
    {
        private static Type _setupType;
        private static MvxAndroidSetup _instance;
        private static bool _initializing;
        private static bool _appStarted;

        private IMvxApplication _app;

        protected Context ApplicationContext { get; private set; }

        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => ViewAssemblies.Append(_app.GetType().Assembly).Distinct();

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(MvxListView).Assembly };

        public static void RegisterSetupType<TSetup>()
            where TSetup : MvxAndroidSetup, new()
        {
            _setupType = typeof(TSetup);
        }

        // Runs the registered setup (else the one setup class of the assembly) unless it has run since the last Reset.
        public static void EnsureInitialized(Assembly setupAssembly)
        {
            if (_instance != null || _initializing)
            {
                return;
            }

            var type = _setupType
                ?? setupAssembly.GetTypes().SingleOrDefault(t => !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                ?? throw new MvxException($"No setup class is registered or found in {setupAssembly.GetName().Name}.");
            _initializing = true;
            try
            {
                var setup = (MvxAndroidSetup)Activator.CreateInstance(type);
                setup.Initialize();
                _instance = setup;
            }
            finally
            {
                _initializing = false;
            }
        }

        // Forgets the setup that ran, so the next EnsureInitialized builds everything again from scratch.
        public static void Reset()
        {
            _instance = null;
            _appStarted = false;
            MvxActivityTracker.Clear();
        }

        internal static bool TryMarkAppStarted()
        {
            if (_appStarted)
            {
                return false;
            }

            _appStarted = true;
            return true;
        }

        protected virtual IMvxAndroidViewsContainer CreateViewsContainer(Context applicationContext)
        {
            return new MvxAndroidViewsContainer();
        }

        /// <summary>
        /// The stub registers only these seven target bindings. MvvmCross registers many more for
        /// Android widgets, so a binding to any other property gets none of them here.
        /// </summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visibility", view => new MvxViewVisibilityBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibilityBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<MvxListView>("ItemClick", view => new MvxListViewItemClickTargetBinding(view));
            registry.RegisterCustomBindingFactory<MvxSpinner>("SelectedItem", view => new MvxSpinnerSelectedItemTargetBinding(view));
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAndroidViewPresenter(ViewAssemblies);
        }

        private void Initialize()
        {
            ApplicationContext = Application.Context;
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ViewAssemblies.Clear();
            ViewAssemblies.Add(GetType().Assembly);

            InitializeFirstChance(ioc);

            _app = CreateApp(ioc);
            ioc.RegisterSingleton(_app);
            _app.Initialize();

            var viewsContainer = CreateViewsContainer(ApplicationContext);
            ioc.RegisterSingleton(viewsContainer);
            ioc.RegisterSingleton<IMvxViewsContainer>(viewsContainer);

            ioc.RegisterSingleton(new MvxValueConverterRegistry(ValueConverterAssemblies));

            var registry = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(registry);
            ioc.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            var presenter = CreateViewPresenter();
            ioc.RegisterSingleton(presenter);
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter);

            ioc.RegisterSingleton(new MvxAndroidViewTypeResolver(AndroidViewAssemblies));

            InitializeLastChance(ioc);
        }
    }
}

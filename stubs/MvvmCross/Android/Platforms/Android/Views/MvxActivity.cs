// Stand-in for MvvmCross's activity: gets its view model when created (the one it had before a recreate, else the navigated one, else a new
// one), binds its layout to it and tells it of the lifecycle (MvvmCross is not served here).
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView, IMvxBindingContextOwner
    {
        private const string CachedViewModelKey = "MvxViewModelCache";
        private static readonly Dictionary<string, IMvxViewModel> Cached = new Dictionary<string, IMvxViewModel>();

        private IMvxViewModel _viewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(LayoutInflater.From(this));
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public override void SetContentView(int layoutResID)
        {
            SetContentView(this.BindingInflate(layoutResID, null));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState?.GetString(CachedViewModelKey) is string key && Cached.Remove(key, out var cached))
            {
                ViewModel ??= cached;
            }

            ViewModel ??= Mvx.IoCProvider.Resolve<IMvxAndroidViewsContainer>().Load(Intent, GetType());
            MvxActivityTracker.Created(this);
            ViewModel?.ViewCreated();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // The view model is kept only in a static in-memory dictionary under this key. It
            // survives a configuration change, but not a killed process, after which a new one is
            // loaded. MvvmCross also writes the view model's saved state into the bundle.
            var key = Guid.NewGuid().ToString("N");
            Cached[key] = ViewModel;
            outState.PutString(CachedViewModelKey, key);
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxActivityTracker.Resumed(this);
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MvxActivityTracker.Destroyed(this);
            BindingContext.ClearAllBindings();
            ViewModel?.ViewDestroy();
        }
    }
}

// Stand-in for Android.App.Activity: one screen of the app, driven through its lifecycle by the host device (AndroidHost.Device).
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidHost;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        internal const int Destroyed = -1;
        internal const int Initialized = 0;
        internal const int Created = 1;
        internal const int Started = 2;
        internal const int Resumed = 3;

        private FrameLayout _content;
        private MenuInflater _menuInflater;
        private Window _window;
        private string _title;
        private bool _menuPending;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }

        public Application Application => Application.Current;

        public string Title
        {
            // An activity whose [Activity] attribute has no Label gets an empty title in this
            // stub, while Android falls back to the application's label.
            get => _title ??= GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? string.Empty;
            set => _title = value;
        }

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);

        public Window Window => _window ??= new WindowManagerImpl.PhoneWindow();

        public IWindowManager WindowManager => WindowManagerImpl.Instance;

        public View CurrentFocus => FocusedView;

        public bool IsFinishing { get; internal set; }

        internal int LifeState { get; private set; }

        internal View FocusedView { get; set; }

        internal Views.Menu OptionsMenu { get; private set; }

        internal bool NoHistory { get; set; }

        internal FrameLayout Content => _content ??= new FrameLayout(this);

        internal virtual IEnumerable<AndroidX.Fragment.App.Fragment> MenuFragments => Enumerable.Empty<AndroidX.Fragment.App.Fragment>();

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public T FindViewById<T>(int id)
            where T : View
        {
            return Content.FindViewById<T>(id);
        }

        public View FindViewById(int id) => Content.FindViewById(id);

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void InvalidateOptionsMenu()
        {
            if (_menuPending || LifeState < Created)
            {
                return;
            }

            _menuPending = true;
            UiLoop.Instance.Post(() =>
            {
                if (_menuPending && LifeState >= Created)
                {
                    BuildOptionsMenu();
                }
            });
        }

        public virtual void OnBackPressed() => Finish();

        public virtual void Finish() => ActivityStack.Finish(this);

        public void Recreate() => ActivityStack.Recreate(this);

        public void RunOnUiThread(Action action) => UiLoop.Instance.RunOrPost(action);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState = null)
        {
            RestoreState(savedInstanceState);
            OnCreate(savedInstanceState);
            LifeState = Created;
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.ViewCreated);
        }

        internal void PerformStart()
        {
            OnStart();
            LifeState = Started;
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.Started);
        }

        internal void PerformResume()
        {
            OnResume();
            LifeState = Resumed;
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.Resumed);
            InvalidateOptionsMenu();
        }

        internal void PerformPause()
        {
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.Started);
            OnPause();
            LifeState = Started;
        }

        internal void PerformStop()
        {
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.ViewCreated);
            OnStop();
            LifeState = Created;
        }

        internal void PerformDestroy()
        {
            DispatchFragmentState(AndroidX.Fragment.App.Fragment.Initializing);
            OnDestroy();
            LifeState = Destroyed;
            _menuPending = false;
            WindowStack.CloseOwnedBy(this);
        }

        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal virtual void DispatchFragmentState(int state)
        {
        }

        internal virtual void SaveState(Bundle outState) => OnSaveInstanceState(outState);

        internal virtual void RestoreState(Bundle savedInstanceState)
        {
        }

        internal void BuildOptionsMenu()
        {
            _menuPending = false;
            var menu = new Views.Menu();
            var show = OnCreateOptionsMenu(menu);
            foreach (var fragment in MenuFragments)
            {
                fragment.OnCreateOptionsMenu(menu, MenuInflater);
                show = true;
            }

            OptionsMenu = show ? menu : null;
        }

        internal void SelectOptionsItem(IMenuItem item)
        {
            // An action provider's submenu shows in place of the options menu until one of its items is chosen.
            if (item is Views.MenuItem { ActionProvider.HasSubMenu: true } parent)
            {
                var subMenu = new Views.Menu();
                parent.ActionProvider.OnPrepareSubMenu(subMenu);
                OptionsMenu = subMenu;
                return;
            }

            if (item is Views.MenuItem own && own.Listener?.OnMenuItemClick(item) == true)
            {
                InvalidateOptionsMenu();
                return;
            }

            if (OnOptionsItemSelected(item) || MenuFragments.ToList().Any(f => f.OnOptionsItemSelected(item)))
            {
                return;
            }

            if (item.ItemId == Android.Resource.Id.Home && !IsFinishing && this is AndroidX.AppCompat.App.AppCompatActivity compat
                && compat.SupportActionBar.HomeAsUp && ActivityStack.ParentName(GetType()) != null)
            {
                AndroidX.Core.App.NavUtils.NavigateUpFromSameTask(this);
            }
        }
    }
}

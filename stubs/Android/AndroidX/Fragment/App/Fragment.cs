// Stand-in for AndroidX.Fragment.App.Fragment: a part of a screen, moved through its lifecycle by its FragmentManager.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidHost;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ViewCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private FragmentManager _childFragmentManager;
        private bool _hasOptionsMenu;

        public Fragment()
        {
        }

        public FragmentActivity Activity => Manager?.Activity;

        public Context Context => Activity;

        public View View { get; private set; }

        public Bundle Arguments { get; set; }

        public int Id { get; internal set; }

        public string Tag { get; internal set; }

        public bool IsAdded => Manager != null && State >= Created;

        public bool RetainInstance { get; set; }

        public bool HasOptionsMenu
        {
            get => _hasOptionsMenu;
            set
            {
                _hasOptionsMenu = value;
                if (IsAdded)
                {
                    Activity?.InvalidateOptionsMenu();
                }
            }
        }

        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(Activity, this);

        public Fragment ParentFragment => Manager?.Parent;

        /// <summary>
        /// With no manager, this stub throws InvalidOperationException, whereas AndroidX throws
        /// IllegalStateException.
        /// </summary>
        public FragmentManager ParentFragmentManager => Manager ?? throw new InvalidOperationException($"Fragment {GetType().Name} not associated with a fragment manager.");

        internal FragmentManager Manager { get; set; }

        internal int State { get; private set; }

        internal bool FromLayout { get; set; }

        internal bool Retaining { get; set; }

        internal Android.Views.ViewGroup Container { get; set; }

        internal IEnumerable<Fragment> MenuFragments =>
            (HasOptionsMenu && State >= Created ? new[] { this } : Enumerable.Empty<Fragment>())
            .Concat(_childFragmentManager?.MenuFragments ?? Enumerable.Empty<Fragment>());

        /// <summary>
        /// No permission prompt is shown in this stub. Every permission comes back as Granted
        /// through a posted OnRequestPermissionsResult call, whereas Android asks the user, who may
        /// deny some of them.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            UiLoop.Instance.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray()));
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnViewStateRestored(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        // Moves through the lifecycle to the target state; children follow (after each step up, before each step down).
        internal void MoveTo(int target)
        {
            while (State < target)
            {
                StepUp();
                _childFragmentManager?.MoveAll(null);
            }

            while (State > target)
            {
                _childFragmentManager?.MoveAll(State - 1);
                StepDown();
            }
        }

        internal View CreateFromLayout(Android.Views.ViewGroup container, LayoutInflater inflater)
        {
            StepUp();
            CreateView(container, inflater);
            OnStateReached(State);
            return View;
        }

        internal virtual void OnStateReached(int state)
        {
        }

        internal virtual void OnStateLeaving(int state)
        {
        }

        private void StepUp()
        {
            switch (State)
            {
                case Initializing:
                    OnAttach(Activity);
                    if (!Retaining)
                    {
                        // The saved state is always null here because the stub never saves or
                        // restores fragment state, whereas Android passes the saved bundle when it
                        // recreates a fragment.
                        OnCreate(null);
                    }

                    Retaining = false;
                    State = Created;
                    break;
                case Created:
                    var container = Container ?? (Id == 0 ? null : Manager.FindContainer(Id, this));
                    CreateView(container, Activity.LayoutInflater.ForFragments(ChildFragmentManager));
                    if (View != null && container != null && View.ParentGroup == null)
                    {
                        container.AddView(View);
                    }

                    break;
                case ViewCreated:
                    OnStart();
                    State = Started;
                    break;
                case Started:
                    OnResume();
                    State = Resumed;
                    break;
            }

            OnStateReached(State);
        }

        private void CreateView(Android.Views.ViewGroup container, LayoutInflater inflater)
        {
            // The saved state given to OnCreateView, OnViewCreated and OnViewStateRestored is
            // always null here, unlike Android after recreation.
            View = OnCreateView(inflater, container, null);
            State = ViewCreated;
            if (View != null)
            {
                OnViewCreated(View, null);
            }

            OnViewStateRestored(null);
        }

        private void StepDown()
        {
            OnStateLeaving(State);
            switch (State)
            {
                case Resumed:
                    OnPause();
                    State = Started;
                    break;
                case Started:
                    OnStop();
                    State = ViewCreated;
                    break;
                case ViewCreated:
                    OnDestroyView();
                    if (!FromLayout)
                    {
                        View?.ParentGroup?.RemoveView(View);
                    }

                    View = null;
                    State = Created;
                    break;
                case Created:
                    if (!Retaining)
                    {
                        OnDestroy();
                    }

                    OnDetach();
                    State = Initializing;
                    break;
            }
        }
    }
}

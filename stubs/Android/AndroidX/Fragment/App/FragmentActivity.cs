// Stand-in for AndroidX.Fragment.App.FragmentActivity: an activity hosting fragments; back pops their back stack first; a recreated
// activity gets the fragments of the one it replaces.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        private const string FragmentsKey = "android:support:fragments";

        private FragmentManager _fragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _fragmentManager ??= new FragmentManager(this, null);

        internal override IEnumerable<Fragment> MenuFragments => _fragmentManager?.MenuFragments ?? Enumerable.Empty<Fragment>();

        public override void OnBackPressed()
        {
            if (_fragmentManager?.BackStackEntryCount > 0)
            {
                _fragmentManager.PopBackStackImmediate();
                return;
            }

            base.OnBackPressed();
        }

        internal override void DispatchFragmentState(int state) => SupportFragmentManager.SetHostState(state);

        internal override void SaveState(Bundle outState)
        {
            base.SaveState(outState);
            outState.Put(FragmentsKey, SupportFragmentManager.Save());
        }

        internal override void RestoreState(Bundle savedInstanceState)
        {
            // The bundle carries the fragment objects themselves, so the recreated activity reuses
            // them; AndroidX saves their state and builds new instances.
            if (savedInstanceState?.Get(FragmentsKey) is List<Fragment> fragments)
            {
                SupportFragmentManager.Restore(fragments);
            }
        }
    }
}

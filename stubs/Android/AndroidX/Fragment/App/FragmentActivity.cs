// Stand-in for AndroidX.Fragment.App.FragmentActivity: an activity hosting fragments; back pops their back stack first.
using Android.App;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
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
    }
}

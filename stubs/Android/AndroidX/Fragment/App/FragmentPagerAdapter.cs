// Stand-in for AndroidX.Fragment.App.FragmentPagerAdapter: each page is a fragment, added to the manager with the pager as its container.
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App
{
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0;

        private readonly FragmentManager _manager;

        protected FragmentPagerAdapter(FragmentManager fm, int behavior)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        internal override View InstantiatePage(Android.Views.ViewGroup pager, int position) => _manager.AddPage(GetItem(position), pager);
    }
}

// Stand-in for AndroidX.ViewPager.Widget.PagerAdapter: the pages of a view pager.
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        internal abstract View InstantiatePage(ViewGroup pager, int position);
    }
}

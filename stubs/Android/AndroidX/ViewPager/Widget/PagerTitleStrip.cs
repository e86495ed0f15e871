// Stand-in for AndroidX.ViewPager.Widget.PagerTitleStrip: shows the page titles of the pager it sits in, the current one in brackets.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public class PagerTitleStrip : ViewGroup
    {
        public PagerTitleStrip(Context context)
            : base(context)
        {
        }

        public PagerTitleStrip(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal override string ScreenText => ParentGroup is ViewPager pager
            ? string.Join(" ", pager.Titles.Select((t, i) => i == pager.CurrentItem ? "[" + t + "]" : t))
            : null;
    }
}

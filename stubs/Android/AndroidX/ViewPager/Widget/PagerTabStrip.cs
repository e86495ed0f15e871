// Stand-in for AndroidX.ViewPager.Widget.PagerTabStrip.
using Android.Content;
using Android.Util;

namespace AndroidX.ViewPager.Widget
{
    public class PagerTabStrip : PagerTitleStrip
    {
        public PagerTabStrip(Context context)
            : base(context)
        {
        }

        public PagerTabStrip(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

// Stand-in for Android.Widget.ScrollView.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context)
            : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

// Stand-in for Android.Widget.LinearLayout.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

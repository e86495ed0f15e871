// Stand-in for Android.Widget.Spinner.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context)
            : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

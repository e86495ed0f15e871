// Stand-in for Android.Widget.ViewFlipper.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context)
            : base(context)
        {
        }

        public ViewFlipper(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

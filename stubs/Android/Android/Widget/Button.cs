// Stand-in for Android.Widget.Button.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

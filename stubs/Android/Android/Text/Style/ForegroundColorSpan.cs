// Stand-in for Android.Text.Style.ForegroundColorSpan.
using Android.Graphics;

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color.ToArgb();
        }

        public int ForegroundColor { get; }
    }
}

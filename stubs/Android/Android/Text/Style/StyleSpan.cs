// Stand-in for Android.Text.Style.StyleSpan.
using Android.Graphics;

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }
}

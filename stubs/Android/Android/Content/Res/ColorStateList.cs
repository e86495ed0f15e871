// Stand-in for Android.Content.Res.ColorStateList (its default colour).
namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        internal ColorStateList(int defaultColor)
        {
            DefaultColor = defaultColor;
        }

        public int DefaultColor { get; }
    }
}

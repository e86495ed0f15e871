// Stand-in for Android.Graphics.Drawables.BitmapDrawable.
namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
    }
}

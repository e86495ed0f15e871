// Stand-in for Android.Graphics.Canvas: drawing changes nothing that the screen text shows.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }
    }
}

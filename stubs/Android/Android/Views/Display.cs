// Stand-in for Android.Views.Display: a phone screen of 1080 by 1920 pixels.
using Android.Graphics;

namespace Android.Views
{
    public class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        /// <summary>
        /// Always these numbers, where Android reports the display's own size.
        /// </summary>
        public void GetSize(Point outSize)
        {
            outSize.X = 1080;
            outSize.Y = 1920;
        }
    }
}

// Stand-in for Android.Graphics.Bitmap: an image known by its size only.
namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Config is ignored; only the size is kept.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }
}

// Stand-in for Android.Graphics.Color (an ARGB colour).
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));

        public int ToArgb() => _argb;
    }
}

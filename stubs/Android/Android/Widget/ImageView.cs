// Stand-in for Android.Widget.ImageView: records which image it shows (a drawable's name or a bitmap's size).
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    /// <summary>
    /// Keeps only the image's name or the bitmap's size, where Android keeps a drawable and draws
    /// it.
    /// </summary>
    public class ImageView : View
    {
        private string _image;

        public ImageView(Context context)
            : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _image = attrs == null ? null : ResourceMap.Parse(Attr(attrs, "src"))?.Name;
        }

        internal override string ScreenText => _image == null ? null : "<" + _image + ">";

        public void SetImageResource(int resId) => _image = resId == 0 ? null : ResourceMap.NameOf(resId);

        public void SetImageBitmap(Bitmap bm) => _image = bm == null ? null : $"bitmap {bm.Width}x{bm.Height}";
    }
}

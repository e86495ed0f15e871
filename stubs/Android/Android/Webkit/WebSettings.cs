// Stand-in for Android.Webkit.WebSettings.
namespace Android.Webkit
{
    public abstract class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool AllowFileAccess { get; set; }
    }
}

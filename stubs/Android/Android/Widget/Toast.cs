// Stand-in for Android.Widget.Toast: the host device records what is toasted and shows it in the screen text.
using Android.Content;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Context and duration are ignored here.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => AndroidHost.Device.RecordToast(_text);
    }
}

// Stand-in for Android.Webkit.WebView: keeps the page or the address it is given; the screen text shows the page's text or the address.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebViewSettings();

        internal string Data { get; private set; }

        internal string Url { get; private set; }

        internal override string ScreenText
        {
            get
            {
                if (string.IsNullOrEmpty(Data))
                {
                    return Url == null ? null : AndroidHost.ScreenText.Quote(Url);
                }

                var text = Regex.Replace(Regex.Replace(Data, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " ");
                text = Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
                return AndroidHost.ScreenText.Quote(text.Length > 300 ? text.Substring(0, 300) + "..." : text);
            }
        }

        /// <summary>
        /// The mime type and encoding are ignored, and Url keeps any earlier address. The page is
        /// kept only as text for the screen.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) => Data = data;

        public void LoadUrl(string url)
        {
            Data = null;
            Url = url;
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Data = data;

        public void OnPause()
        {
        }

        public void OnResume()
        {
        }

        public void Destroy() => Data = null;

        private sealed class WebViewSettings : WebSettings
        {
        }
    }
}

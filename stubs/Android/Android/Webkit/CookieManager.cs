// Stand-in for Android.Webkit.CookieManager: the web views' cookies, kept in memory.
namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        private readonly Dictionary<string, List<string>> _cookies = new Dictionary<string, List<string>>();

        private CookieManager()
        {
        }

        public static CookieManager Instance { get; } = new CookieManager();

        public bool AcceptCookie { get; private set; } = true;

        public void SetAcceptCookie(bool accept) => AcceptCookie = accept;

        public void SetCookie(string url, string value)
        {
            if (!_cookies.TryGetValue(url, out var values))
            {
                values = new List<string>();
                _cookies[url] = values;
            }

            // Values for a URL are appended and matched by the exact URL string. Android replaces
            // a cookie of the same name, matches by domain and path, and returns only name=value
            // pairs.
            values.Add(value);
        }

        public string GetCookie(string url) => _cookies.TryGetValue(url, out var values) ? string.Join("; ", values) : null;

        // Session cookies are those without an expiry.
        public void RemoveSessionCookie()
        {
            foreach (var values in _cookies.Values)
            {
                values.RemoveAll(v => v.IndexOf("expires=", StringComparison.OrdinalIgnoreCase) < 0 && v.IndexOf("max-age=", StringComparison.OrdinalIgnoreCase) < 0);
            }
        }

        public void Flush()
        {
        }
    }
}

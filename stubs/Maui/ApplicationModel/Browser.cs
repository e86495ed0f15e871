// Stand-in for Maui's Browser: records each address instead of opening a phone browser.
namespace Microsoft.Maui.ApplicationModel
{
    public static class Browser
    {
        private static readonly List<string> _opened = new List<string>();

        public static IReadOnlyList<string> Opened => _opened;

        public static Task<bool> OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        /// <summary>
        /// The launch mode is ignored, and success is always reported.
        /// </summary>
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            _opened.Add(uri);
            return Task.FromResult(true);
        }
    }
}

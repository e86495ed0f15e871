// Stand-in for Maui's Launcher: records each address instead of handing it to another app.
namespace Microsoft.Maui.ApplicationModel
{
    public static class Launcher
    {
        private static readonly List<string> _opened = new List<string>();

        public static IReadOnlyList<string> Opened => _opened;

        public static Task<bool> OpenAsync(string uri)
        {
            _opened.Add(uri);
            return Task.FromResult(true);
        }
    }
}

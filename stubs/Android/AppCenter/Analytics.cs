// Stand-in for Microsoft App Center Analytics (not served here): records the events the app tracks.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static readonly List<string> _events = new List<string>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            _events.Add(name);
        }
    }
}

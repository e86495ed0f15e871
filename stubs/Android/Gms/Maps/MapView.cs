// Stand-in for the map view of Google Maps: on the text screen, the titles of its markers.
using Android.Content;
using Android.Views;

namespace Android.Gms.Maps
{
    internal sealed class MapView : View
    {
        public MapView(Context context, GoogleMap map)
            : base(context)
        {
            Map = map;
        }

        public GoogleMap Map { get; }

        internal override string ScreenName => "Map";

        internal override string ScreenText => $"({Map.Markers.Count} markers" + (Map.Markers.Count == 0 ? ")" : ": " + string.Join("; ", Map.Markers.Select(m => m.Title)) + ")");
    }
}

// Stand-in for Android.Gms.Maps.SupportMapFragment: a fragment whose view is a map; the map is handed over on the UI thread.
using Android.OS;
using Android.Views;
using AndroidHost;

namespace Android.Gms.Maps
{
    public class SupportMapFragment : AndroidX.Fragment.App.Fragment
    {
        private readonly GoogleMap _map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback) => UiLoop.Instance.Post(() => callback.OnMapReady(_map));

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new MapView(inflater.Context, _map);
    }
}

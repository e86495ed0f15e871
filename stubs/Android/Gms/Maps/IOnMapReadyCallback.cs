// Stand-in for Android.Gms.Maps.IOnMapReadyCallback.
namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }
}

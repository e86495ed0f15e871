// Stand-in for Android.Gms.Maps.CameraUpdate.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLngBounds bounds)
        {
            Bounds = bounds;
        }

        internal LatLngBounds Bounds { get; }
    }
}

// Stand-in for Android.Gms.Maps.CameraUpdateFactory.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public static class CameraUpdateFactory
    {
        /// <summary>
        /// Padding is ignored here; the Maps SDK insets the bounds by it.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate(bounds);
    }
}

// Stand-in for Android.Gms.Maps.Model.LatLng.
namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Values are kept as given; the Maps SDK clamps latitude to ±90 and wraps longitude into
        /// -180 to 180.
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}

// Stand-in for Maui's Location.
namespace Microsoft.Maui.Devices.Sensors
{
    public class Location
    {
        /// <summary>
        /// Only latitude and longitude here; Maui's Location also carries timestamp, altitude and
        /// accuracy.
        /// </summary>
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}

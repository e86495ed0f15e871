/*
 * Stores a latitude and longitude in degrees and checks that they are in range.
 */
namespace Dradanor.Mobile.App.Core.Models.Helpers
{
    public class LocationModel : BaseModel
    {
        public LocationModel()
        {
        }

        public LocationModel(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }

        public double Lat { get; set; }

        public double Lon { get; set; }

        /// <summary>
        /// Accepts only non-zero coordinates within ±90 latitude and ±180 longitude. The default
        /// (0, 0) from the parameterless constructor is invalid, and so is any point with exactly 0
        /// latitude or 0 longitude.
        /// </summary>
        public override bool IsValid()
        {
            return Math.Abs(Lat) > 0.0 && Math.Abs(Lon) > 0.0 && Math.Abs(Lat) <= 90.0 && Math.Abs(Lon) <= 180.0;
        }
    }
}

/*
 * Describes a search center by latitude and longitude, with an integer radius whose unit is held
 * separately in RadiusUnit.
 */
using Dradanor.Mobile.App.Core.Models.Enums;

namespace Dradanor.Mobile.App.Core.Models.Providers.Enums
{
    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public int Radius { get; set; }

        public DistanceUnit RadiusUnit { get; set; }
    }
}

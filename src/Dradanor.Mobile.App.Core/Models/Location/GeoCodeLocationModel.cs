/*
 * Maps the "lat" and "lng" JSON fields of a geocoded point to doubles. Fields missing from the
 * JSON leave them at 0.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Location
{
    public class GeoCodeLocationModel
    {
        [JsonPropertyName("lat")]
        public double Lat { get; set; }

        [JsonPropertyName("lng")]
        public double Lng { get; set; }
    }
}

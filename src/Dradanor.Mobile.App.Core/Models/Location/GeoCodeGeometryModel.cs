/*
 * Maps the "geometry" object of a geocoding JSON result and keeps only its location.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Location
{
    public class GeoCodeGeometryModel
    {
        [JsonPropertyName("location")]
        public GeoCodeLocationModel Location { get; set; }
    }
}

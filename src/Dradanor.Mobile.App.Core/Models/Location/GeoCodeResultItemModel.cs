/*
 * Maps one geocoding result and reads only its geometry.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Location
{
    public class GeoCodeResultItemModel
    {
        [JsonPropertyName("geometry")]
        public GeoCodeGeometryModel Geometry { get; set; }
    }
}

/*
 * Maps the "results" array of a geocoding response. The list starts empty, so a response without
 * that array still gives a non-null list.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Location
{
    public class GeoCodeResultModel
    {
        [JsonPropertyName("results")]
        public List<GeoCodeResultItemModel> Results { get; set; } = new List<GeoCodeResultItemModel>();
    }
}

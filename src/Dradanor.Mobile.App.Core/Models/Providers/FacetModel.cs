/*
 * Represents one search facet: its key and its values.
 */
using System.Text.Json.Serialization;
using Humanizer;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class FacetModel
    {
        public string Key { get; set; }

        /// <summary>
        /// The key "qbpc" is shown as "QBPC". Any other key goes through Humanizer's title casing,
        /// and a null key gives null.
        /// </summary>
        [JsonIgnore]
        public string FormattedKey => Key == "qbpc" ? "QBPC" : Key?.Humanize(LetterCasing.Title);

        public List<FacetResult> Values { get; set; } = new List<FacetResult>();
    }
}

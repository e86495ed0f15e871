/*
 * Represents one facet value and whether it is selected.
 */
using System.Text.Json.Serialization;
using Humanizer;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class FacetResult
    {
        public string Value { get; set; }

        /// <summary>
        /// Title-cases the raw value with Humanizer for display. A null value stays null.
        /// </summary>
        [JsonIgnore]
        public string FormattedValue => Value?.Humanize(LetterCasing.Title);

        public bool IsSelected { get; set; }

        /// <summary>
        /// ParentKey is excluded from JSON, so deserialization never fills it and code must set it.
        /// </summary>
        [JsonIgnore]
        public string ParentKey { get; set; }
    }
}

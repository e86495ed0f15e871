/*
 * Holds a postal address with coordinates and a map marker id, and the coordinates and marker are
 * never read from or written to JSON. IsValid checks only the coordinates, and ToString builds a
 * title line, a street line and a city line for display.
 */
using System;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class FullAddress : BaseModel
    {
        public string Title { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        [JsonIgnore]
        public float Latitude { get; set; }

        [JsonIgnore]
        public float Longitude { get; set; }

        [JsonIgnore]
        public string MarkerId { get; set; }

        /// <summary>
        /// Both coordinates must be nonzero. A point with latitude 0 or longitude 0 counts as
        /// invalid, as does a new instance, since both floats default to zero.
        /// </summary>
        public override bool IsValid()
        {
            return (Math.Abs(Latitude) > 0.0f && Math.Abs(Longitude) > 0.0f);
        }

        public override string ToString()
        {
            // Null address parts become empty strings before they are joined with spaces, so gaps
            // between present parts can keep extra spaces. Only the ends are trimmed. With City,
            // State and Zip all null, the last line trims to ",".
            return $"{(string.IsNullOrEmpty(Title) ? string.Empty : $"{Title}\n")}{$"{Address1 ?? string.Empty} {Address2 ?? string.Empty} {Address3 ?? string.Empty} {Address4 ?? string.Empty}".Trim()}\n{$"{City}, {State} {Zip}".Trim()}";
        }
    }
}

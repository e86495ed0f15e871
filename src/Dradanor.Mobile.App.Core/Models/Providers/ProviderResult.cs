/*
 * Holds one page of provider results with page counters. NumRecords repeats TotalRecords and is
 * excluded from JSON.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class ProviderResult
    {
        public IEnumerable<ProviderModel> Results { get; set; }

        public int CurrentPage { get; set; }

        public int TotalRecords { get; set; }

        public int PageCount { get; set; }

        [JsonIgnore]
        public int NumRecords => TotalRecords;
    }
}

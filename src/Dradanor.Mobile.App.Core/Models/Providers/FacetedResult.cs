/*
 * Pairs a page of provider results with the facets returned alongside it.
 */
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class FacetedResult
    {
        public ProviderResult Result { get; set; }

        public ObservableCollection<FacetModel> Facets { get; set; } = new ObservableCollection<FacetModel>();

        /// <summary>
        /// Valid when both the result and its Results sequence exist. An empty sequence still
        /// counts as valid.
        /// </summary>
        [JsonIgnore]
        public bool IsValid => Result?.Results != null;

        /// <summary>
        /// Null when Result is missing. Otherwise it is TotalRecords as text, for example "120".
        /// </summary>
        [JsonIgnore]
        public string NumberofRecords => Result?.TotalRecords.ToString();
    }
}

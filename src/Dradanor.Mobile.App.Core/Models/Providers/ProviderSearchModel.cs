/*
 * Keeps the state of a provider search: query, location, network, tiers, sort, paging and selected
 * facets. The facet keys radius, qbpc and tiers go to their own properties, and any other key is
 * kept as a list of values in Facets. SetFacet, ClearFacet and ClearAllFacets change that state.
 * GetCurrentFacets marks which facet values from a result match the state and returns only those.
 */
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class ProviderSearchModel
    {
        /// <summary>
        /// The page size that Init restores: 50 results per page.
        /// </summary>
        private const int DefaultPageSize = 50;

        /// <summary>
        /// Runs Init, so a new instance starts on page 1 with 50 per page, sort expression "rel",
        /// qbpc off and an empty Facets dictionary.
        /// </summary>
        public ProviderSearchModel()
        {
            Init();
        }

        public string SearchQuery { get; set; }

        public string LocationName { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public int Radius { get; set; }

        public string Network { get; set; }

        public string LongNetwork { get; set; }

        public Tiers SelectedTiers { get; set; }

        public string SortExpression { get; set; }

        public int PageNum { get; set; }

        public int PageSize { get; set; }

        public bool IsQbpcTopPerforming { get; set; }

        public Dictionary<string, List<string>> Facets { get; set; }

        [JsonIgnore]
        public bool IsPageNumValid => PageNum > 0;

        [JsonIgnore]
        public bool IsPageSizeValid => PageSize > 0;

        /// <summary>
        /// Resets paging, sort and qbpc and replaces Facets. Radius, SelectedTiers, query, location
        /// and network are left as they are.
        /// </summary>
        public void Init()
        {
            PageNum = 1;
            PageSize = DefaultPageSize;
            SortExpression = "rel";
            IsQbpcTopPerforming = false;
            Facets = new Dictionary<string, List<string>>();
        }

        public void SetFacet(string key, string value)
        {
            switch (key)
            {
                case "radius":
                    // Parses only the leading digits, so "25 miles" gives 25. A value with no
                    // leading digits leaves Radius unchanged.
                    if (int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out var radius))
                    {
                        Radius = radius;
                    }
                    break;
                case "qbpc":
                    // Only the exact string "Yes" turns qbpc on. Any other value, "yes" included,
                    // turns it off.
                    IsQbpcTopPerforming = value == "Yes";
                    break;
                case "tiers":
                    // A recognized tier replaces SelectedTiers outright rather than adding a flag.
                    // Text that is not recognized keeps the current value.
                    SelectedTiers = ToTier(value) ?? SelectedTiers;
                    break;
                default:
                    // Recreates Facets if it is null, then creates each key's list the first time
                    // that key is used. Duplicates are ignored, so setting ("specialty",
                    // "Cardiology") twice leaves one entry.
                    Facets ??= new Dictionary<string, List<string>>();
                    if (!Facets.TryGetValue(key, out var values))
                    {
                        values = new List<string>();
                        Facets.Add(key, values);
                    }
                    if (!values.Contains(value))
                    {
                        values.Add(value);
                    }
                    break;
            }
        }

        public void ClearFacet(string key)
        {
            switch (key)
            {
                case "radius":
                    // Zero is the cleared radius. IsSelected will then match only the text "0
                    // miles".
                    Radius = 0;
                    break;
                case "qbpc":
                    IsQbpcTopPerforming = false;
                    break;
                case "tiers":
                    // Clearing tiers restores Tiers.OneTwoThree, the same default that
                    // ClearAllFacets uses.
                    SelectedTiers = Tiers.OneTwoThree;
                    break;
                default:
                    // Removes the key together with all its values. An unknown key, or a null
                    // Facets, changes nothing.
                    Facets?.Remove(key);
                    break;
            }
        }

        public void ClearAllFacets()
        {
            Facets?.Clear();
            IsQbpcTopPerforming = false;
            Radius = 0;
            SelectedTiers = Tiers.OneTwoThree;
        }

        /// <summary>
        /// Sets IsSelected on every value of the facets passed in, so it changes the caller's
        /// FacetResult objects. It returns new FacetModel objects that hold only the selected
        /// values and skips facets with none selected. A null input gives an empty collection.
        /// </summary>
        public ObservableCollection<FacetModel> GetCurrentFacets(ObservableCollection<FacetModel> facets)
        {
            var current = new ObservableCollection<FacetModel>();

            foreach (var facet in facets ?? Enumerable.Empty<FacetModel>())
            {
                foreach (var result in facet.Values ?? Enumerable.Empty<FacetResult>())
                {
                    result.IsSelected = IsSelected(facet.Key, result.Value);
                }

                // The returned facets hold the same FacetResult instances as the input, not
                // copies.
                var selected = facet.Values?.Where(x => x.IsSelected).ToList();
                if (selected?.Count > 0)
                {
                    current.Add(new FacetModel { Key = facet.Key, Values = selected });
                }
            }

            return current;
        }

        private bool IsSelected(string key, string value)
        {
            switch (key)
            {
                case "radius":
                    // Matches only the exact text "<Radius> miles": Radius 10 matches "10 miles"
                    // but not "10 Miles".
                    return value == $"{Radius} miles";
                case "qbpc":
                    return IsQbpcTopPerforming && value == "Yes";
                case "tiers":
                    var tier = ToTier(value);
                    // Uses HasFlag, so a combined SelectedTiers value can mark several tier values
                    // as selected at once. Tier text that is not recognized is never selected.
                    return tier.HasValue && SelectedTiers.HasFlag(tier.Value);
                default:
                    return Facets != null && Facets.TryGetValue(key, out var values) && values.Contains(value);
            }
        }

        /// <summary>
        /// Maps facet text to a tier. The match is exact and case-sensitive, so "Tier 1" returns
        /// null.
        /// </summary>
        private static Tiers? ToTier(string value)
        {
            switch (value)
            {
                case "tier 1":
                    return Tiers.Tier1;
                case "tier 2":
                    return Tiers.Tier2;
                case "tier 3":
                    return Tiers.Tier3;
                case "enhanced tier 1":
                    return Tiers.EnhancedTier1;
                default:
                    return null;
            }
        }
    }
}

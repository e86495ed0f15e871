/*
 * Translates the app's provider search model into a paged search query. Facets are copied into
 * arrays, the sort expression picks a column and direction, the location uses a fixed mile unit,
 * and two optional parameter sets are added. AddTiers supplies the tier network filters.
 */
using System.Linq;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;
using Dradanor.Mobile.App.Core.Models.Enums;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.Models.Providers.Enums;
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Core.Mappers.Provider
{
    public class PagedSearchQueryMapper : IMapper<PagedSearchQuery, ProviderSearchModel>
    {
        public PagedSearchQuery Map(ProviderSearchModel searchParameters)
        {
            var filters = new Dictionary<string, string[]>();

            // Each facet key maps to an array of its values; with no facets the query still gets
            // an empty dictionary.
            if (searchParameters.Facets != null)
            {
                foreach (var facet in searchParameters.Facets)
                {
                    filters.Add(facet.Key, facet.Value.ToArray());
                }
            }

            // Relevance ascending is the fallback. Only the exact, case-sensitive strings
            // distanceasc, nameasc and namedesc change it, so "NameAsc" or any other value keeps
            // relevance. SortExpression must not be null because Equals is called on it.
            var sortOrder = SortOrder.Asc;
            var sortColumn = SortColumn.Relevance;

            if (searchParameters.SortExpression.Equals("distanceasc"))
            {
                sortOrder = SortOrder.Asc;
                sortColumn = SortColumn.Distance;
            }
            else if (searchParameters.SortExpression.Equals("nameasc"))
            {
                sortOrder = SortOrder.Asc;
                sortColumn = SortColumn.ProviderName;
            }
            else if (searchParameters.SortExpression.Equals("namedesc"))
            {
                sortOrder = SortOrder.Desc;
                sortColumn = SortColumn.ProviderName;
            }

            // ExtraQueryParameters holds is_qbpc=true only for top-performing searches and is null
            // otherwise.
            return new PagedSearchQuery
            {
                PageNumber = searchParameters.PageNum,
                PageSize = searchParameters.PageSize,
                Query = searchParameters.SearchQuery,
                Location = new Location
                {
                    Latitude = searchParameters.Latitude,
                    Longitude = searchParameters.Longitude,
                    Radius = searchParameters.Radius,
                    RadiusUnit = DistanceUnit.Miles
                },
                Facets = filters,
                ExtraQueryParameters = searchParameters.IsQbpcTopPerforming ? new Dictionary<string, string> {{"is_qbpc", "true"}}
                                                : null,
                ExtraOrQueryParameters = AddTiers(searchParameters),
                SortOrder = sortOrder,
                SortColumn = sortColumn
            };
        }

        /// <summary>
        /// Returns null when there is no network or the network is exactly "All Networks".
        /// Otherwise it adds one key per selected tier flag, all pointing at the same network name.
        /// Tier1 with Tier3 on network N gives tier_1_networks=N and tier_3_networks=N. No selected
        /// flags give an empty dictionary, not null.
        /// </summary>
        private Dictionary<string, string> AddTiers(ProviderSearchModel searchParameters)
        {
            var tierFilters = new Dictionary<string, string>();
            var network = searchParameters.Network;
            if (network == null)
            {
                return null;
            }
            if (network.Equals("All Networks"))
            {
                return null;
            }
            if (searchParameters.SelectedTiers.HasFlag(Tiers.Tier1))
            {
                tierFilters.Add("tier_1_networks", network);
            }

            if (searchParameters.SelectedTiers.HasFlag(Tiers.Tier2))
            {
                tierFilters.Add("tier_2_networks", network);
            }

            if (searchParameters.SelectedTiers.HasFlag(Tiers.Tier3))
            {
                tierFilters.Add("tier_3_networks", network);
            }

            if (searchParameters.SelectedTiers.HasFlag(Tiers.EnhancedTier1))
            {
                tierFilters.Add("tier_1_enhanced_networks", network);
            }

            return tierFilters;
        }
    }
}

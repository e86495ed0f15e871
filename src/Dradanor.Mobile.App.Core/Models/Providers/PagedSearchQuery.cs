/*
 * Describes a paged provider search: page number and size, free text, an optional location, facet
 * filters mapping each key to an array of values, two sets of extra query parameters, and a sort
 * order and column. None of the dictionaries are created here, so each may be null.
 */
using Dradanor.Mobile.App.Core.Models.Providers.Enums;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class PagedSearchQuery
    {
        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public string Query { get; set; }

        public Enums.Location Location { get; set; }

        public Dictionary<string, string[]> Facets { get; set; }

        public Dictionary<string, string> ExtraQueryParameters { get; set; }

        public Dictionary<string, string> ExtraOrQueryParameters { get; set; }

        public SortOrder SortOrder { get; set; }

        public SortColumn SortColumn { get; set; }
    }
}

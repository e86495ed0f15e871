/*
 * Describes one sort option: a display title, its value and its direction.
 */
namespace Dradanor.Mobile.App.Core.Models.Helpers
{
    public class SearchSortModel
    {
        public string Title { get; set; }

        public string Value { get; set; }

        public SearchSortDirection SortDirection { get; set; }
    }
}

/*
 * Sort direction for searches, with Ascending as the default zero value.
 */
namespace Dradanor.Mobile.App.Core.Models.Helpers
{
    public enum SearchSortDirection
    {
        Ascending,
        Descending
    }
}

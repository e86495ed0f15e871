/*
 * Picks the field that provider results are sorted by: relevance, name or distance.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers.Enums
{
    public enum SortColumn
    {
        Relevance,
        ProviderName,
        Distance
    }
}

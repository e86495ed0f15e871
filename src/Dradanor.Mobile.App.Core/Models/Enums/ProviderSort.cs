/*
 * Provider sort choices. Name can be sorted both ways, but distance is sorted ascending only.
 */
namespace Dradanor.Mobile.App.Core.Models.Enums
{
    public enum ProviderSort
    {
        Relevance,
        NameAsc,
        NameDesc,
        DistanceAsc
    }
}

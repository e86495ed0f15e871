/*
 * Tells whether a cost applies at the individual or the family coverage level.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum CoverageLevelTypeEnum
    {
        Individual,
        Family
    }
}

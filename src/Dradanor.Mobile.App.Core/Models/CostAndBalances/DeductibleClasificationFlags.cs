/*
 * The values are powers of two, so they can be combined; Accumulation |
 * FamilyFullyIntegratedAggregateWithCounter gives 5.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public enum DeductibleClasificationFlags
    {
        Accumulation = 1,
        Participating = 2,
        FamilyFullyIntegratedAggregateWithCounter = 4
    }
}

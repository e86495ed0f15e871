/*
 * The counts run from no to three, so no is 0 and three is 3, and NotApplicable is 4.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum DeductibleCountRemainingEnum
    {
        no, one, two,
        three,

        NotApplicable
    }
}

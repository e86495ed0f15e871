/*
 * Here NotApplicable is 0, so one is 1 and three is 3, which differs from
 * DeductibleCountRemainingEnum.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum DeductibleCounterEnum
    {
        NotApplicable,
        one,
        two,
        three
    }
}

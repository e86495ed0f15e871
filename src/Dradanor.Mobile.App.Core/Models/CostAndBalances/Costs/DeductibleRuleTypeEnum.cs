/*
 * Names the deductible rule kinds: aggregate, counter, or aggregate combined with counter.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum DeductibleRuleTypeEnum
    {
        Aggregate,
        Counter,
        AggregateWithCounter
    }
}

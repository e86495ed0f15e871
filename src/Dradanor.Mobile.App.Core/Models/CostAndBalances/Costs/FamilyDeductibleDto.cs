/*
 * A family-level deductible that adds rule, counter and remaining-count kinds to the deductible
 * fields.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class FamilyDeductibleDto : DeductibleDto
    {
        public DeductibleRuleTypeEnum DeductibleRuleType { get; set; }
        public DeductibleCountRemainingEnum DeductibleCountRemaining { get; set; }
        public DeductibleCounterEnum DeductibleCounter { get; set; }
    }
}

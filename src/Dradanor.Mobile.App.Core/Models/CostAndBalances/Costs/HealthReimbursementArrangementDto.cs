/*
 * Health reimbursement arrangement figures: carryover, allocation, distribution and balance, as
 * decimals.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class HealthReimbursementArrangementDto : Cost
    {
        public decimal PriorYearCarryover { get; set; }
        public decimal AnnualAllocation { get; set; }
        public decimal AnnualDistribution { get; set; }
        public decimal AccountBalance { get; set; }
    }
}

/*
 * Holds the arrangement figures as floats for display, in the same four fields as the decimal cost
 * entry.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class HealthReimbursementArrangementModel
    {
        public float PriorYearCarryover { get; set; }
        public float AnnualAllocation { get; set; }
        public float AnnualDistribution { get; set; }
        public float AccountBalance { get; set; }
    }
}

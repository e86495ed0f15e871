/*
 * A deductible entry with a coverage level, a deductible kind, and optional maximum and remaining
 * amounts.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class DeductibleDto : Cost
    {
        public CoverageLevelTypeEnum CoverageLevelType { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? Remaining { get; set; }

        public DeductibleTypeEnum DeductibleType { get; set; }
    }
}

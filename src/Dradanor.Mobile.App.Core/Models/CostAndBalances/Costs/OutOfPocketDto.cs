/*
 * An out-of-pocket entry whose maximum may be absent while its remaining amount is always present.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class OutOfPocketDto : Cost
    {
        public decimal? Maximum { get; set; }
        public decimal Remaining { get; set; }
        public OutOfPocketTypeEnum OutOfPocketType { get; set; }

        public CoverageLevelTypeEnum CoverageLevelType { get; set; }
    }
}

/*
 * A copay cost entry with a copay kind and a fixed decimal amount.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class CopayDto : Cost
    {
        public CopayTypeEnum CopayType { get; set; }

        public decimal Amount { get; set; }
    }
}

/*
 * Holds one coinsurance line as display text. Amount is kept as a string, and IsQbpc is a flag.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class CoinsuranceModel
    {
        public string Description { get; set; }

        public string Amount { get; set; }

        public bool IsQbpc { get; set; }
    }
}

/*
 * Carries the contract and MdmKey strings that pick whose cost and balance data is requested.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class CostAndBalancesRequestModel
    {
        public string Contract { get; set; }

        public string MdmKey { get; set; }
    }
}

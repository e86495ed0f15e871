/*
 * Lists the coinsurance kinds that the costs models can carry.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum CoinsuranceTypeEnum
    {
        InNetwork,
        OutOfNetwork,
        Epo,
        Preferred,
        Qbpc,
        AllOther
    }
}

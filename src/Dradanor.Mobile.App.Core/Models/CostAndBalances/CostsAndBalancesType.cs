/*
 * Names cost kinds for display, with None as the default zero value.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public enum CostsAndBalancesType
    {
        None,
        Coinsurance,
        Copay,
        Hra,
        Deductible,
        OutOfPocket
    }
}

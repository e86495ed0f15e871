/*
 * Lists cost categories: coinsurance, deductible, out-of-pocket, copay, HRA and third party.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum CostTypeEnum
    {
        Coinsurance,
        Deductible,
        OutOfPocket,
        Copay,
        HealthReimbursementArrangement,
        ThirdParty
    }
}

/*
 * Names the third-party cost sources that the costs models can refer to.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum ThirdPartyTypeEnum
    {
        Ucd,
        DavisVision
    }
}

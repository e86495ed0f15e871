/*
 * A cost entry distinguished only by its third-party kind.
 */
using Dradanor.Mobile.App.Core.Models.CostAndBalances;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class ThirdPartyDto : Cost
    {
        public ThirdPartyTypeEnum ThirdPartyType {  get; set; }
    }
}

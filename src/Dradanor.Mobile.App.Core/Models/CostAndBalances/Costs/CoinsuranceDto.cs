/*
 * A coinsurance cost entry that adds a coinsurance kind and whole-number member and health-plan
 * shares to the base Cost fields.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class CoinsuranceDto : Cost
    {
        public CoinsuranceTypeEnum CoinsuranceType { get; set; }

        public int MemberShare { get; set; }

        public int HealthPlanShare { get; set; }
    }
}

/*
 * Base for all cost entries: a name, a description, a cost kind, a benefit kind and a numeric
 * display rank.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class Cost
    {
        public string Name { get; set; }

        public CostTypeEnum CostType { get; set; }

        public BenefitType BenefitType { get; set; }

        public string Description { get; set; }

        public double DisplayRank { get; set; }
    }
}

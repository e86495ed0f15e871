/*
 * A separate benefit enum that adds pediatric dental and pediatric vision, and is distinct from
 * Models.Benefits.BenefitType.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum BenefitType
    {
        Contraceptive,
        Dental,
        Medical,
        PediatricDental,
        PediatricVision,
        Vision
    }
}

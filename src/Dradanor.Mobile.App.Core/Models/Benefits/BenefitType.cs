/*
 * Lists benefit kinds, with Unknown and Default entries next to the coverage types.
 */
namespace Dradanor.Mobile.App.Core.Models.Benefits
{
    public enum BenefitType
    {
        Medical,
        Dental,
        Vision,
        Contraceptive,
        Unknown,
        Default
    }
}

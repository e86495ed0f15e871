/*
 * Lists copay kinds for the costs models. Unlike CopayTypesModel, it has no JSON name attributes.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum CopayTypeEnum
    {
        Physician,
        Specialty,
        Qbpc,
        Eyewear,
        EyeHealthExam,
        PhysicianEpo,
        SpecialtyEpo
    }
}

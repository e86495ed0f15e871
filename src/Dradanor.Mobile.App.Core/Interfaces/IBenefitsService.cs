/*
 * Declares two async benefits lookups, one for the summary and one for details. Each takes any
 * IBaseRequest, so the caller chooses the parameters.
 */
using Dradanor.Mobile.App.Core.Models.Benefits;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IBenefitsService
    {
        Task<BenefitsModel> GetBenefitsModel(IBaseRequest requestModel);
        Task<BenefitDetailsModel> GetBenefitDetailsModel(IBaseRequest requestModel);
    }
}

/*
 * Describes the costs-and-balances flow. GetEligibilityInfo returns nothing and reports its
 * outcome through a success callback or an error callback. MapToDisplayModel turns the resulting
 * model into a list of display models for one benefit type. Each Build method produces a single
 * display model for one cost kind.
 */
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface ICostAndBalancesService
    {
        void GetEligibilityInfo(CostAndBalancesRequestModel requestModel, Action<CostAndBalancesModel> successAction, Action<Exception> errorAction);
        /// <summary>
        /// BenefitType in this interface is the one from Models.Benefits, not the Costs enum of the
        /// same name, because only the Benefits namespace is imported.
        /// </summary>
        List<CostDisplayModel> MapToDisplayModel(CostAndBalancesModel model, BenefitType type);
        CostDisplayModel BuildDisplayModel(string header, string detailLookupText, List<CostDisplay> displayModels, CostsAndBalancesType costType);
        CostDisplayModel BuildCoinsuranceDisplayModel(List<CoinsuranceModel> coinsuranceModels, BenefitType type);
        CostDisplayModel BuildCopayDisplayModel(List<CopayModel> copayModels, BenefitType type);
        /// <summary>
        /// The extra isMedicalDeductibles flag is passed along with the deductible list.
        /// </summary>
        CostDisplayModel BuildDeductibleDisplayModel(List<DeductibleModel> models, BenefitType type, bool isMedicalDeductibles);
        CostDisplayModel BuildOutOfPocketDisplayModel(List<OutOfPocketModel> models, BenefitType type);
        CostDisplayModel BuildHealthReimbursementArrangementDisplayModel(HealthReimbursementArrangementModel model, BenefitType type);
    }
}

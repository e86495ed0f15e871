/*
 * Turns a costs-and-balances result fetched through the boundary adapter into a list of titled
 * display sections for one benefit type. GetEligibilityInfo awaits the adapter and hands either
 * the result or the thrown exception to the caller's callbacks. MapToDisplayModel calls the
 * Build*DisplayModel methods in a fixed order (coinsurance, copay, medical deductible, dental
 * deductible, out of pocket, HRA) and keeps only the non-null sections, so that order is the
 * on-screen order. Each builder returns null when its data is empty or the benefit type does not
 * apply. Otherwise it passes its rows to BuildDisplayModel, which appends a trailing explanatory
 * row.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Localization;
using Dradanor.Mobile.App.Core.BoundaryAdapters;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using System.Linq;

namespace Dradanor.Mobile.App.Core.Services.CostAndBalances
{
    public class CostAndBalancesService : ICostAndBalancesService
    {
        private readonly ICostsServiceBoundaryAdapter _costsServiceBoundaryAdapter;
        private readonly IMvxTextProvider _textProvider;

        public CostAndBalancesService(ICostsServiceBoundaryAdapter costsServiceBoundaryAdapter, IMvxTextProvider textProvider)
        {
            _costsServiceBoundaryAdapter = costsServiceBoundaryAdapter;
            _textProvider = textProvider;
        }

        /// <summary>
        /// The result goes back through callbacks rather than a returned task, so the caller cannot
        /// await completion. Because successAction runs inside the try, an exception thrown by the
        /// callback itself also reaches errorAction.
        /// </summary>
        public async void GetEligibilityInfo(CostAndBalancesRequestModel requestModel, Action<CostAndBalancesModel> successAction, Action<Exception> errorAction)
        {
            try
            {
                successAction(await _costsServiceBoundaryAdapter.GetCostsAsync(requestModel));
            }
            catch (Exception e)
            {
                errorAction(e);
            }
        }

        public List<CostDisplayModel> MapToDisplayModel(CostAndBalancesModel model, BenefitType type)
        {
            // Returns null, not an empty list, when the model is missing, fails its IsValid check,
            // or the benefit is Contraceptive. A valid model whose builders all decline yields an
            // empty list instead.
            if (model == null || !model.IsValid() || type == BenefitType.Contraceptive)
            {
                return null;
            }

            var displayModels = new List<CostDisplayModel>();

            var coinsuranceCostModel = BuildCoinsuranceDisplayModel(model.Coinsurances, type);
            if (coinsuranceCostModel != null)
            {                
                displayModels.Add(coinsuranceCostModel);
            }

            var copayCostModel = BuildCopayDisplayModel(model.Copays, type);
            if (copayCostModel != null)
            {
                displayModels.Add(copayCostModel);
            }

            // The same builder runs twice: true selects medical deductibles, shown for Medical and
            // Vision, and false selects dental deductibles, shown only for Dental.
            var medicalDeductibleCostModel = BuildDeductibleDisplayModel(model.MedicalDeductibles, type, true);
            if (medicalDeductibleCostModel != null)
            {
                displayModels.Add(medicalDeductibleCostModel);
            }

            var dentalDeductibleCostModel = BuildDeductibleDisplayModel(model.DentalDeductibles, type, false);
            if (dentalDeductibleCostModel != null)
            {
                displayModels.Add(dentalDeductibleCostModel);
            }

            var outOfPocketDisplayModel = BuildOutOfPocketDisplayModel(model.OutOfPockets, type);
            if (outOfPocketDisplayModel != null)
            {
                displayModels.Add(outOfPocketDisplayModel);
            }

            var hraCostModel = BuildHealthReimbursementArrangementDisplayModel(model.HealthReimbursementArrangement, type);
            if (hraCostModel != null)
            {
                displayModels.Add(hraCostModel);
            }

            return displayModels;
        }

        /// <summary>
        /// The caller's list becomes Values directly and the help row is appended to it, so that
        /// list gains one element and the help row always sits last. Its CostType of None
        /// distinguishes it from the data rows.
        /// </summary>
        public CostDisplayModel BuildDisplayModel(string header, string detailLookupText, List<CostDisplay> displayModels, CostsAndBalancesType costType)
        {
            var displayModel = new CostDisplayModel
            {
                Header = header,
                Values = displayModels,
                CostType = costType
            };

            var detailLookupModel = new CostDisplay
            {
                Text = detailLookupText,
                CostType = CostsAndBalancesType.None
            };

            displayModel.Values.Add(detailLookupModel);

            return displayModel;
        }

        public CostDisplayModel BuildCoinsuranceDisplayModel(List<CoinsuranceModel> coinsuranceModels, BenefitType type)
        {
            // Coinsurance appears only for Medical benefits, and a null or empty list gives no
            // section.
            if (coinsuranceModels == null || coinsuranceModels.Count < 1 || type != BenefitType.Medical)
            {
                return null;
            }

            // Each entry becomes a CostImageDisplay carrying its description, amount and IsQbpc
            // flag, then is cast to CostDisplay so the list matches BuildDisplayModel's parameter.
            var displayModels = coinsuranceModels.Select(item => new CostImageDisplay
            {
                Text = item.Description,
                Details = item.Amount,
                Qbpc = item.IsQbpc,
                CostType = CostsAndBalancesType.Coinsurance
            }).Cast<CostDisplay>().ToList();


            return BuildDisplayModel("Coinsurance",
                                     "The sharing of eligible charges for covered services. This is expressed as a percentage, with the amount the company pays, followed by the amount you pay. Deductibles must be met before coinsurance applies.",
                                     displayModels,
                                     CostsAndBalancesType.Coinsurance);
        }

        public CostDisplayModel BuildCopayDisplayModel(List<CopayModel> copayModels, BenefitType type)
        {
            // Since && binds tighter than ||, this reads: null, empty, or the type is neither
            // Medical nor Vision.
            if (copayModels == null || copayModels.Count < 1 || type != BenefitType.Medical && type != BenefitType.Vision)
            {
                return null;
            }

            // Vision keeps only the EyeHealthExam and EyeWear copays, and Medical keeps every
            // other visit type. Example: with copays for OfficeVisit and EyeWear, Medical shows
            // OfficeVisit and Vision shows EyeWear.
            var filteredCopayModels = type != BenefitType.Vision ?
                copayModels.FindAll(x => x.VisitType != "EyeHealthExam" && x.VisitType != "EyeWear") :
                copayModels.FindAll(x => x.VisitType == "EyeHealthExam" || x.VisitType == "EyeWear");

            // Filtering can leave nothing, for example Vision with only office-visit copays, and
            // then no copay section is built.
            if (filteredCopayModels == null || filteredCopayModels.Count < 1)
            {
                return null;
            }

            var displayModels = new List<CostDisplay>();

            foreach (var copay in filteredCopayModels)
            {
                string copayText;
                bool qbpc = false;
                // The two eye visit types get fixed labels, and only EyeWear sets qbpc. Any other
                // visit type is shown under its raw VisitType text.
                switch (copay.VisitType)
                {
                    case "EyeHealthExam":
                        copayText = "Eye Health Examination";
                        break;
                    case "EyeWear":
                        copayText = "Quality Blue";
                        qbpc = true;
                        break;
                    default:
                        copayText = copay.VisitType.ToString();
                        break;
                }

                displayModels.Add(new CostImageDisplay
                {
                    Text = copayText,
                    Details = copay.Amount,
                    Qbpc = qbpc,
                    CostType = CostsAndBalancesType.Copay
                });
            }

            return BuildDisplayModel("Copay",
                                     "A copayment is a fixed charge that may be collected from you at the time of service. You may have copayments other than those listed here. See benefit details for more information.",
                                     displayModels,
                                     CostsAndBalancesType.Copay);
        }

        public CostDisplayModel BuildDeductibleDisplayModel(List<DeductibleModel> models, BenefitType type, bool isMedicalDeductibles)
        {
            // With the same precedence, medical lists need Medical or Vision, and dental lists
            // need Dental.
            if (models == null || models.Count < 1 ||
                    isMedicalDeductibles && type != BenefitType.Medical && type != BenefitType.Vision || 
                    !isMedicalDeductibles && type != BenefitType.Dental)
            {
                return null;
            }

            // Medical deductibles drop entries flagged QBPC, while dental deductibles keep all
            // entries. An entry with no MemberView is labelled "Family".
            var displayModels = (!isMedicalDeductibles ? models : models.Where(deductible => !deductible.QBPC)).Select(deductible => new Progress
            {
                DeductibleType = deductible.Description,
                MemberName = deductible.MemberView != null ? deductible.MemberView.Name : "Family",
                Max = deductible.Maximum,
                Remaining = deductible.Remaining,
                CostType = CostsAndBalancesType.Deductible
            }).Cast<CostDisplay>().ToList();

            return BuildDisplayModel("Deductible",
                                     "A deductible is the money you owe for covered services before your insurance begins to pay.",
                                     displayModels,
                                     CostsAndBalancesType.Deductible);
        }

        public CostDisplayModel BuildOutOfPocketDisplayModel(List<OutOfPocketModel> models, BenefitType type)
        {
            // Out-of-pocket totals are shown only for Medical benefits.
            if (models == null || models.Count < 1 || type != BenefitType.Medical)
            {
                return null;
            }

            // Rows have the same shape as deductible rows, but with CostType OutOfPocket and
            // IsUnlimited copied through.
            var displayModels = models.Select(model => new Progress
            {
                DeductibleType = model.Description,
                MemberName = model.MemberView != null ? model.MemberView.Name : "Family",
                Max = model.Maximum,
                Remaining = model.Remaining,
                CostType = CostsAndBalancesType.OutOfPocket,
                IsUnlimited = model.IsUnlimited
            }).Cast<CostDisplay>().ToList();

            return BuildDisplayModel("Out of Pocket",
                                     "Your \"Out of Pocket Remaining\" totals are the amounts you still owe. These totals may include copayments or coinsurance payments.",
                                     displayModels,
                                     CostsAndBalancesType.OutOfPocket);
        }

        public CostDisplayModel BuildHealthReimbursementArrangementDisplayModel(HealthReimbursementArrangementModel model, BenefitType type)
        {
            // HRA data is a single model rather than a list, so it yields exactly one data row
            // plus the help row, and only for Medical.
            if (model == null || type != BenefitType.Medical)
            {
                return null;
            }

            var displayModels = new List<CostDisplay> {
                new HealthReimbursementArrangementCostDisplay
                {
                    PriorYearCarryover = model.PriorYearCarryover,
                    AccountBalance = model.AccountBalance,
                    AnnualAllocation = model.AnnualAllocation,
                    AnnualDistribution = model.AnnualDistribution,
                    CostType = CostsAndBalancesType.Hra
                }
			};

            return BuildDisplayModel("HRA",
                                     "Your Health Reimbursement Arrangement (HRA) is an account provided by your employer. View your claims or visit healthplan.example for details regarding how the fund balances is being applied to your medical expenses.",
                                     displayModels,
                                     CostsAndBalancesType.Hra);
        }
    }
}

/*
 * Groups a member's cost-sharing data: coinsurance, copays, medical and dental deductibles,
 * out-of-pocket entries and a reimbursement arrangement.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class CostAndBalancesModel : BaseModel
    {
        public List<CoinsuranceModel> Coinsurances { get; set; }

        public List<CopayModel> Copays { get; set; }

        public List<DeductibleModel> MedicalDeductibles { get; set; }

        public List<DeductibleModel> DentalDeductibles { get; set; }

        public List<OutOfPocketModel> OutOfPockets { get; set; }

        public HealthReimbursementArrangementModel HealthReimbursementArrangement { get; set; }

        /// <summary>
        /// Valid when at least one list has an entry or the arrangement object exists. A null list
        /// counts as empty because ?.Count &gt; 0 is false for null. A response with every part
        /// missing or empty is therefore invalid.
        /// </summary>
        public override bool IsValid()
        {
            return Coinsurances?.Count > 0
                || Copays?.Count > 0
                || MedicalDeductibles?.Count > 0
                || DentalDeductibles?.Count > 0
                || OutOfPockets?.Count > 0
                || HealthReimbursementArrangement != null;
        }
    }
}

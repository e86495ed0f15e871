/*
 * Collects every kind of cost result from one request, with one typed list per kind and a list for
 * errors. The constructor gives every list an empty instance, so a response with nothing in it can
 * still be iterated without null checks. A null check is needed only if a caller assigns null
 * through a setter.
 */
using System.Collections.Generic;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class CostResponse
    {
        /// <summary>
        /// All eight collections are created here. A new collection property must also be
        /// initialized in this constructor to keep that guarantee.
        /// </summary>
        public CostResponse()
        {
            CoinsuranceCollection = new List<CoinsuranceDto>();
            FamilyDeductibleCollection = new List<FamilyDeductibleDto>();
            CopayCollection = new List<CopayDto>();
            DeductibleCollection = new List<DeductibleDto>();
            OutOfPocketCollection = new List<OutOfPocketDto>();
            HealthReimbursementArrangementCollection = new List<HealthReimbursementArrangementDto>();
            ErrorCollection = new List<CostError>();
            ThirdPartyCollection = new List<ThirdPartyDto>();
        }

        public IList<CoinsuranceDto> CoinsuranceCollection { get; set; }

        public IList<FamilyDeductibleDto> FamilyDeductibleCollection { get; set; }

        public IList<CopayDto> CopayCollection { get; set; }

        public IList<DeductibleDto> DeductibleCollection { get; set; }

        public IList<OutOfPocketDto> OutOfPocketCollection { get; set; }

        public IList<ThirdPartyDto> ThirdPartyCollection { get; set; }

        public IList<HealthReimbursementArrangementDto> HealthReimbursementArrangementCollection { get; set; }
        /// <summary>
        /// Holds CostError entries, so one failing cost kind can be reported beside the kinds that
        /// succeeded.
        /// </summary>
        public IList<CostError> ErrorCollection { get; set; }
    }
}

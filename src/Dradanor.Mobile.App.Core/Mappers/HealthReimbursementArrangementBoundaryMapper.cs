/*
 * Reduces a cost response's health reimbursement arrangement entries to one display model. It
 * returns null when the response or the collection is null or empty.
 */
using System.Linq;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class HealthReimbursementArrangementBoundaryMapper
        : IMapper<HealthReimbursementArrangementModel, CostResponse>
    {
        public HealthReimbursementArrangementModel Map(CostResponse response)
        {
            if (response?.HealthReimbursementArrangementCollection == null || !response.HealthReimbursementArrangementCollection.Any())
            {
                return null;
            }

            // Only the first entry is mapped; with two entries, the second is ignored.
            var hra = 
                response.HealthReimbursementArrangementCollection.FirstOrDefault();
            // All four amounts are cast to float for the display model.
            return new HealthReimbursementArrangementModel
            {
                AccountBalance = (float)hra.AccountBalance,
                AnnualAllocation = (float)hra.AnnualAllocation,
                AnnualDistribution = (float)hra.AnnualDistribution,
                PriorYearCarryover = (float)hra.PriorYearCarryover
            };
        }
    }
}

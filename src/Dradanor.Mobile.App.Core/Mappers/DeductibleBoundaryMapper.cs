/*
 * Builds deductible display models for one benefit type from a cost response. It takes matching
 * individual deductibles, then matching family deductibles, each group sorted by DisplayRank
 * descending. A null response or no matches gives null rather than an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;
using Dradanor.Mobile.App.Core.Utils;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class DeductibleBoundaryMapper 
        : IMapper<IList<DeductibleModel>, CostResponse, BenefitType>
    {
        public IList<DeductibleModel> Map(CostResponse response, BenefitType type)
        {
            var deductiblesList = new List<DeductibleModel>();
            if (response == null)
            {
                return null;
            }

            if (response.DeductibleCollection != null)
            {
                var dList =
                    from x in response.DeductibleCollection.Where(x => x.BenefitType.Equals(type)).OrderByDescending(x => x.DisplayRank) select MapToDeductibleModel(x);
                deductiblesList.AddRange(dList);
            }

            // Family entries are appended after all individual ones, so ranking applies only
            // within each group: individual ranks 1 and 5 plus family rank 9 come out as 5, 1, 9.
            if (response.FamilyDeductibleCollection != null)
            {
                var dList = 
                    from x in response.FamilyDeductibleCollection.Where(x => x.BenefitType.Equals(type)).OrderByDescending(x => x.DisplayRank)
                        select MapToDeductibleModel(x);
                deductiblesList.AddRange(dList);
            }

            return !deductiblesList.Any() ? null : deductiblesList;
        }

        private DeductibleModel MapToDeductibleModel(DeductibleDto deductibleDto)
        {
            // Maximum keeps its null, while a null Remaining becomes 0.
            return new DeductibleModel
            {
                Description = deductibleDto.Description,
                Maximum = (float?)deductibleDto.Maximum,
                Remaining = deductibleDto.Remaining != null ? (float)deductibleDto.Remaining : 0,
                MemberView = new MemberModel {Name = deductibleDto.Name}
            };
        }
    }
}

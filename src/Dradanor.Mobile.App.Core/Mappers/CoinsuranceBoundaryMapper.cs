/*
 * Maps the coinsurance entries of a CostResponse to display models, with the highest DisplayRank
 * first and each amount shown as the health-plan share, then the member share, both as
 * percentages.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class CoinsuranceBoundaryMapper : IMapper<IList<CoinsuranceModel>, CostResponse>
    {
        public IList<CoinsuranceModel> Map(CostResponse response)
        {
            // Returns null rather than an empty list when the response, or its collection, is null
            // or empty.
            if (response?.CoinsuranceCollection == null || !response.CoinsuranceCollection.Any())
            {
                return null;
            }

            // Example: a health-plan share of 80 and a member share of 20 give "80% / 20%".
            return response.CoinsuranceCollection
                .OrderByDescending(x => x.DisplayRank)
                .Select(coinsuranceDto => new CoinsuranceModel
                {
                    Description = coinsuranceDto.Description,
                    Amount =
                        $"{coinsuranceDto.HealthPlanShare}% / {coinsuranceDto.MemberShare}%",
                    IsQbpc = coinsuranceDto.CoinsuranceType.Equals(CoinsuranceTypeEnum.Qbpc)
                })
                .ToList();
        }
    }
}

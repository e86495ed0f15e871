/*
 * Converts the copay entries of a cost response into display models, highest DisplayRank first. It
 * returns null instead of an empty list when there is nothing to show.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;
using Dradanor.Mobile.App.Core.Utils;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class CoPayBoundaryMapper 
        : IMapper<IList<CopayModel>, CostResponse>
    {
        public IList<CopayModel> Map(CostResponse response)
        {
            if (response?.CopayCollection == null || !response.CopayCollection.Any())
            {
                return null;
            }

            var list = new List<CopayModel>();
            foreach (var copayDto in response.CopayCollection.OrderByDescending(x => x.DisplayRank))
            {
                // Amount gets a literal $ prefix on the value's default text, so an amount printed
                // as 25 becomes "$25".
                list.Add(new CopayModel
                {
                    Amount = $"${copayDto.Amount}",
                    VisitType = copayDto.Description
                });
            }

            return list;
        }
    }
}

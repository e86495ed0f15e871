/*
 * Maps the out-of-pocket entries of a cost response to display models, highest DisplayRank first;
 * a null response or a null or empty collection yields null.
 */
using System.Collections.Generic;
using System.Linq;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;
using Dradanor.Mobile.App.Core.Utils;

namespace Dradanor.Mobile.App.Core.Mappers
{
    public class OutOfPocketBoundaryMapper 
        : IMapper<IList<OutOfPocketModel>, CostResponse>
    {
        public IList<OutOfPocketModel> Map(CostResponse response)
        {
            if (response?.OutOfPocketCollection == null || !response.OutOfPocketCollection.Any())
            {
                return null;
            }

            // Maximum keeps its nullability, while Remaining takes a plain float cast with no
            // default, unlike the deductible mapping that turns null into 0.
            return response.OutOfPocketCollection.OrderByDescending(x => x.DisplayRank).Select(outOfPocketDto => 
                new OutOfPocketModel
            {
                Description = outOfPocketDto.Description,
                Maximum = (float?)outOfPocketDto.Maximum,
                Remaining = (float)outOfPocketDto.Remaining,
                MemberView = new MemberModel {Name = outOfPocketDto.Name}
            }).ToList();
        }
    }
}

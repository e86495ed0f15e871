/*
 * Contract for loading a member's costs and balances asynchronously from a request model.
 */
using Dradanor.Mobile.App.Core.Models.CostAndBalances;

namespace Dradanor.Mobile.App.Core.BoundaryAdapters
{
    public interface ICostsServiceBoundaryAdapter
    {
        Task<CostAndBalancesModel> GetCostsAsync(CostAndBalancesRequestModel requestModel);
    }
}

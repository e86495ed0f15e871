/*
 * Fetches costs for a CostsArgument, with a blocking version and an asynchronous version that both
 * return a CostResponse.
 */
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.Interfaces.Proxies
{
    public interface ICostsProxy
    {
        CostResponse GetCosts(CostsArgument argument);
        Task<CostResponse> GetCostsAsync(CostsArgument argument);
    }
}

/*
 * Posts a CostsArgument to the members/v2/Costs/All endpoint through the injected IHttpClient, in
 * a blocking form and a task-based form that share the same relative URI.
 */
using Dradanor.Mobile.App.Core.Interfaces.Proxies;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.Proxies
{
    public class CostsProxy : ICostsProxy
    {
        private const string CostsUri = "members/v2/Costs/All";
        private readonly IHttpClient _httpClient;

        public CostsProxy(IHttpClient httpClient)
        {
            // Stored without a null check, so a null client fails only on the first call.
            _httpClient = httpClient;
        }

        public CostResponse GetCosts(CostsArgument argument)
        {
            return _httpClient.Post<CostResponse, CostsArgument>(CostsUri, argument);
        }

        public Task<CostResponse> GetCostsAsync(CostsArgument argument)
        {
            return _httpClient.PostAsync<CostResponse, CostsArgument>(CostsUri, argument);
        }
    }
}

/*
 * Request argument for cost lookups, carrying a request identity, a contract id and a member key.
 * It implements the contract-argument interface explicitly by forwarding to the same ContractId
 * property.
 */
using Dradanor.Mobile.App.Core.Interfaces.Costs;
using Dradanor.Mobile.App.Core.Interfaces.Proxies;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public class CostsArgument : IArgument, IActiveMemberCimKeyArgument, IActiveContractArgument
    {
        /// <summary>
        /// Fixed at construction and has no setter, so an argument keeps one identity for its
        /// lifetime.
        /// </summary>
        private readonly RequestId requestId;

        public CostsArgument()
        {
            requestId = new RequestId();
        }

        /// <summary>
        /// Lets a caller reuse an existing RequestId instead of generating a new one.
        /// </summary>
        public CostsArgument(RequestId requestId)
        {
            this.requestId = requestId;
        }

        public RequestId RequestId { get { return requestId; } }

        public string ContractId { get; set; }

        public string CimKey { get; set; }

        string IActiveContractArgument.ContractId { get => ContractId; set => ContractId = value; }
    }
}

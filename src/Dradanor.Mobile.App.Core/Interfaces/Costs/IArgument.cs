/*
 * Gives cost-request arguments a common read-only RequestId, so code can handle any of them
 * without knowing the concrete argument type.
 */
using Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs;

namespace Dradanor.Mobile.App.Core.Interfaces.Costs
{
    public interface IArgument
    {
        RequestId RequestId { get; }
    }
}

/*
 * Gives proxy arguments a settable ContractId string.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Proxies
{
    public interface IActiveContractArgument
    {
        string ContractId { get; set; }
    }
}

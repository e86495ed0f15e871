/*
 * Extends the contract argument with a settable CimKey string.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Proxies
{
    public interface IActiveMemberCimKeyArgument : IActiveContractArgument
    {
        string CimKey { get; set; }
    }
}

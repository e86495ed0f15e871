/*
 * Extends the contract argument with a settable MemberCode string.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Proxies
{
    public interface IActiveMemberMemberCodeArgument : IActiveContractArgument
    {
        string MemberCode { get; set; }
    }
}

/*
 * Names the contract and member whose card is requested. MemberCode is a string here.
 */
namespace Dradanor.Mobile.App.Core.Models.IdCard
{
    public class IdCardRequest
    {
        public string ContractId { get; set; }

        public string MemberCode { get; set; }
    }
}

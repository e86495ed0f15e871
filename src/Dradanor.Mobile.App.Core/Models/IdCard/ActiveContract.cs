/*
 * Lists the members under one contract id. The member list starts empty rather than null.
 */
namespace Dradanor.Mobile.App.Core.Models.IdCard
{
    public class ActiveContract
    {
        public string ContractId { get; set; }

        public List<ContractMember> ContractMembers { get; set; } = new List<ContractMember>();
    }
}

/*
 * Holds a member's name, id and CimKey. ActiveMemberSummary fills Id from its MemberCode.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class CompleteMember
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public string CimKey { get; set; }
    }
}

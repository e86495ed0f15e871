/*
 * Carries an optional contract identifier and an optional numeric member code, matching the
 * optional arguments of GetMemberSummary.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class MemberSummaryRequest
    {
        public string ContractIdentifier { get; set; }

        public int? MemberCode { get; set; }
    }
}

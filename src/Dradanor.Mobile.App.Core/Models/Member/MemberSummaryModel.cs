/*
 * Holds the member summary from the endpoint at Url. It has contract data, network name, coverage
 * status, name and contact fields, and lists of active members, complete members and other
 * contracts. ContractIdentifier is a string, while ContractIndex is an int like Contract.Index.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class MemberSummaryModel
    {
        public const string Url = "MemberMobile/v2/Members/GetMemberSummary";

        public string ContractIdentifier { get; set; }

        public string ContractPrefix { get; set; }

        public int ContractIndex { get; set; }

        public string MdmKey { get; set; }

        public string MedicalNetworkName { get; set; }

        public string CoverageStatus { get; set; }

        public string DisplayName { get; set; }

        public string FirstName { get; set; }

        public string NameAndDateOfBirth { get; set; }

        public string Email { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public bool IsUnlinkedMember { get; set; }

        /// <summary>
        /// The three lists start empty, so a summary built without them can be enumerated with no
        /// null checks.
        /// </summary>
        public List<ActiveMemberSummary> ActiveMemberList { get; set; } = new List<ActiveMemberSummary>();

        public List<CompleteMemberSummary> CompleteMemberList { get; set; } = new List<CompleteMemberSummary>();

        public List<Contract> OtherContracts { get; set; } = new List<Contract>();
    }
}

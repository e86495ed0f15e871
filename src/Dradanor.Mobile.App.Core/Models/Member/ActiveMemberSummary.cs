/*
 * Describes one active member: identifiers, name, birth date as a string, and flags for active
 * coverage and for health, dental and vision benefits.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class ActiveMemberSummary
    {
        public string CimKey { get; set; }

        public string MemberCode { get; set; }

        public string SubscriberIdentifier { get; set; }

        public string Name { get; set; }

        public string DateOfBirth { get; set; }

        public bool HasActiveCoverage { get; set; }

        public bool HasHealthBenefits { get; set; }

        public bool HasDentalBenefits { get; set; }

        public bool HasVisionBenefits { get; set; }

        /// <summary>
        /// Copies only Name, CimKey and MemberCode, with MemberCode going into Id. The coverage
        /// flags, subscriber id and birth date are not carried over.
        /// </summary>
        public CompleteMember ToActiveOnlyConmpleteMember()
        {
            return new CompleteMember
            {
                Name = Name,
                Id = MemberCode,
                CimKey = CimKey
            };
        }
    }
}

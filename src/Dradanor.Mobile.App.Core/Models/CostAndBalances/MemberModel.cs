/*
 * Holds one member's identity and coverage details as plain values: names, codes, identifiers, the
 * date of birth as a string, and flags for health, dental and pharmacy coverage.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class MemberModel
    {
        public string CoverageStatus { get; set; }
        public string CoverageType { get; set; }
        public string DateOfBirth { get; set; }
        public bool DentalIndicator { get; set; }
        public string FirstName { get; set; }
        public bool HealthIndicator { get; set; }
        public string LastName { get; set; }
        public string MemberCode { get; set; }
        public string Name { get; set; }
        public bool PharmacyIndicator { get; set; }
        public string RelationshipToSubscriber { get; set; }
        public string SubscriberIdentifier { get; set; }
        public string SystemIdentifier { get; set; }


    }
}

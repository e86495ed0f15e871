/*
 * Holds one contract member's code and name, whether that member is the signed-in one, and the
 * front and back card images as raw bytes.
 */
namespace Dradanor.Mobile.App.Core.Models.IdCard
{
    public class ContractMember
    {
        public string MemberCode { get; set; }

        public string Name { get; set; }

        public bool IsLoggedInMember { get; set; }

        public byte[] FrontImage { get; set; }

        public byte[] BackImage { get; set; }
    }
}

/*
 * Tags itself as a member-inquiry office and uses every base office property unchanged, with
 * IsValid always returning true.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class MemberInquiryOffice : BaseOfficeModel
    {
        public MemberInquiryOffice()
        {
            TypeOfOffice = OfficeType.MemberInquiryOffice;
        }

        public override bool IsValid()
        {
            return true;
        }
    }
}

/*
 * Maps the offices response into one array per kind of contact record. The JsonPropertyName
 * attributes bind the server's record-set names to shorter property names. IsValid accepts any
 * content.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class ContactModel : BaseModel
    {
        /// <summary>
        /// Relative path of the offices request; FileName is a separate constant identifier for
        /// this content.
        /// </summary>
        public const string GetUri = "membermobile/v2/onlineforms/offices";

        public const string FileName = "ContactUsInformation";

        public override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// An array missing from the payload stays null, so callers must check each array before
        /// they iterate it.
        /// </summary>
        [JsonPropertyName("GetCustomerServiceInfoRecords")]
        public CustomerServiceRecord[] CustomerServiceRecords { get; set; }

        [JsonPropertyName("GetHealthPlanSalesOfficesRecords")]
        public SalesOffice[] SalesOffices { get; set; }

        [JsonPropertyName("GetLifeInsuranceSalesRecords")]
        public LifeInsuranceOffice[] LifeInsuraceSalesOffices { get; set; }

        [JsonPropertyName("GetMemberInquiryOfficesRecords")]
        public MemberInquiryOffice[] MemberInquiryOffices { get; set; }

        [JsonPropertyName("GetLocalOfficesRecords")]
        public LocalOffice[] LocalOffices { get; set; }
    }
}

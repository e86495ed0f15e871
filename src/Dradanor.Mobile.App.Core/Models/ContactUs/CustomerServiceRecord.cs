/*
 * Holds one customer-service entry (plan, hours, phone, email) read from JSON, and IsValid accepts
 * any content.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public class CustomerServiceRecord : BaseModel
    {
        public override bool IsValid()
        {
            return true;
        }

        public string MemberPlan { get; set; }

        public string Hours { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }
    }
}

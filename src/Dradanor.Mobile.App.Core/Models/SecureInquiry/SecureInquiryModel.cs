/*
 * Holds only the relative path of the secure inquiry form endpoint.
 */
namespace Dradanor.Mobile.App.Core.Models.SecureInquiry
{
    public class SecureInquiryModel
    {
        public const string GetUri = "membermobile/v2/onlineforms/secureinquiry";
    }
}

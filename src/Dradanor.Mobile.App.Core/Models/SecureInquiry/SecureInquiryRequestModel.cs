/*
 * Carries a secure inquiry: a question type, a claim id and sequence, message text, email and a
 * full address. The claim fields are strings that nothing here requires, so an inquiry may leave
 * them null.
 */
using Dradanor.Mobile.App.Core.Models.ContactUs;

namespace Dradanor.Mobile.App.Core.Models.SecureInquiry
{
    public class SecureInquiryRequestModel
    {
        public QuestionType Type { get; set; }

        public string ClaimId { get; set; }

        public string ClaimSeq { get; set; }

        public string Text { get; set; }

        public string EMail { get; set; }

        public FullAddress PhysicalAddress { get; set; }
    }
}

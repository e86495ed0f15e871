/*
 * Topic of a secure inquiry question: a claim, a benefit, or other.
 */
namespace Dradanor.Mobile.App.Core.Models.SecureInquiry
{
    public enum QuestionType
    {
        Claim,
        Benefit,
        Other
    }
}

/*
 * Pairs a state code with its display name.
 */
namespace Dradanor.Mobile.App.Core.Models.SecureInquiry
{
    public class StateModel
    {
        public string StateCode { get; set; }

        public string StateName { get; set; }
    }
}

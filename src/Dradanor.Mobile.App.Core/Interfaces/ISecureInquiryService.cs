/*
 * Submits a secure inquiry and reports the outcome through success or error callbacks, and also
 * returns a task. The list of states is returned synchronously.
 */
using Dradanor.Mobile.App.Core.Models.SecureInquiry;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface ISecureInquiryService
    {
        Task SubmitSecureInquiry(SecureInquiryRequestModel requestModel, Action<SecureInquiryModel> successAction, Action<Exception> errorAction);
        List<StateModel> GetStates();
    }
}

/*
 * Submits an error request and reports the ErrorResponse or an exception through callbacks.
 */
using Dradanor.Mobile.App.Core.Models.Errors;

namespace Dradanor.Mobile.App.Core.Interfaces.Logging
{
    public interface IErrorService
    {
        Task SubmitError(IBaseRequest request, Action<ErrorResponse> successAction, Action<Exception> errorAction);
    }
}

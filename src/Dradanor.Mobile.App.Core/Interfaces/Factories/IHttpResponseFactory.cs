/*
 * Turns an HttpResponseMessage into a typed result asynchronously, with the result type T chosen
 * by each caller.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Factories
{
    public interface IHttpResponseFactory
    {
        Task<T> HandleResponse<T>(HttpResponseMessage response);
    }
}

/*
 * Offers HTTP GET, POST and PUT calls to a URI string, each in a blocking and an async form. POST
 * either sends no body or sends a typed request, and PUT returns no result.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Utils
{
    public interface IHttpClient
    {
        T Get<T>(string uri);
        Task<T> GetAsync<T>(string uri);

        T Post<T>(string uri);
        Task<T> PostAsync<T>(string uri);
        T Post<T, TRequest>(string uri, TRequest request);
        Task<T> PostAsync<T, TRequest>(string uri, TRequest request);
        void Put<TRequest>(string uri, TRequest request);
        Task PutAsync<TRequest>(string uri, TRequest request);
    }
}

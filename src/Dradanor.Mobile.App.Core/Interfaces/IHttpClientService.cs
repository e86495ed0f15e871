namespace Dradanor.Mobile.App.Core.Interfaces
{
    /// <summary>
    /// The untyped GetAsync returns the raw response for the caller to read. GetAsync&lt;T&gt;
    /// deserializes and adds headers unless bAddHeaders is false. An omitted token means no
    /// cancellation.
    /// </summary>
    public interface IHttpClientService
    {
        /// <summary>
        /// Method to GET answer from an external API call.
        /// </summary>
        /// <param name="url">Absolute URL of wanted ressource</param>
        /// <param name="cancellationToken">A cancellation token to cancel operation</param>
        Task<HttpResponseMessage> GetAsync(string url, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Method to GET and serialize deserialize an external API call.
        /// </summary>
        /// <param name="url">Absolute URL of wanted ressource</param>
        /// <param name="cancellationToken">A cancellation token to cancel operation</param>
        Task<T> GetAsync<T>(string url, bool bAddHeaders = true, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Checks the Url and returns the HttpResponse Status Code
        /// </summary>
        /// <param name="url">Absolute URL of wanted ressource</param>
        /// <param name="cancellationToken">A cancellation token to cancel operation</param>
        Task<HttpResponseMessage> CheckUrl(string url, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Method to cancel pending requests
        /// </summary>
        void CancelPendingRequests();

        /// <summary>
        /// GetByteArrayAsync and GetStreamAsync take no cancellation token, unlike the other calls.
        /// </summary>
        Task<byte[]> GetByteArrayAsync(string promotionImageUrl);
        Task<Stream> GetStreamAsync(string url);

        /// <summary>
        /// Method to POST and serialize deserialize an external API call.
        /// </summary>
        /// <param name="url">Absolute URL of wanted ressource</param>
        /// <param name="cancellationToken">A cancellation token to cancel operation</param>
        Task<T> PostAsync<T>(string url, object content = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// This overload keeps the request type generic. PostAsync&lt;T&gt; takes its content as an
        /// object that defaults to null.
        /// </summary>
        Task<T> PostAsync<T, TRequest>(string uri, TRequest request, CancellationToken cancellationToken = default(CancellationToken));
    }
}

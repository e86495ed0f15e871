/*
 * Sends HTTP calls to the business service. Absolute URLs pass through unchanged, and relative
 * paths become full business-service URLs. Gets and posts go through the shared HTTP client
 * service, while Put builds its own named client and adds the session's bearer token itself. Each
 * synchronous method runs its async twin on the thread pool and blocks for the result.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Services;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.BoundaryAdapters
{
    public class BusinessServiceHttpClientBoundaryAdpater : IHttpClient
    {
        /// <summary>
        /// Lazy resolution defers the container lookup to the first request, so the adapter can be
        /// constructed before that service is registered.
        /// </summary>
        private readonly Lazy<IHttpClientService> _httpClientService =
            new Lazy<IHttpClientService>(() => Mvx.IoCProvider.Resolve<IHttpClientService>());

        public T Get<T>(string uri)
        {
            // Task.Run keeps the async work off the caller's synchronization context, so blocking
            // here does not wait on a continuation that needs the blocked thread. GetResult
            // rethrows the original exception, not an AggregateException.
            return Task.Run(() => GetAsync<T>(uri)).GetAwaiter().GetResult();
        }

        public Task<T> GetAsync<T>(string uri)
        {
            return _httpClientService.Value.GetAsync<T>(CreateUrl(uri));
        }

        public T Post<T>(string uri)
        {
            return Task.Run(() => PostAsync<T>(uri)).GetAwaiter().GetResult();
        }

        public Task<T> PostAsync<T>(string uri)
        {
            return _httpClientService.Value.PostAsync<T>(CreateUrl(uri));
        }

        public T Post<T, TRequest>(string uri, TRequest request)
        {
            return Task.Run(() => PostAsync<T, TRequest>(uri, request)).GetAwaiter().GetResult();
        }

        public Task<T> PostAsync<T, TRequest>(string uri, TRequest request)
        {
            return _httpClientService.Value.PostAsync<T>(CreateUrl(uri), request);
        }

        public void Put<TRequest>(string uri, TRequest request)
        {
            Task.Run(() => PutAsync(uri, request)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Without a stored login the request goes out with no Authorization header. A non-success
        /// status throws HttpRequestException.
        /// </summary>
        public async Task PutAsync<TRequest>(string uri, TRequest request)
        {
            var httpClient = Mvx.IoCProvider.Resolve<IHttpClientFactory>().CreateClient(HttpClientService.Name);
            var authResponse = Mvx.IoCProvider.Resolve<AppSession>().AuthResponse;
            if (authResponse != null)
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authResponse.access_token);
            }

            using (var content = new StringContent(JsonSerializer.Serialize(request), Encoding.UTF8, "application/json"))
            {
                var response = await httpClient.PutAsync(CreateUrl(uri), content);
                response.EnsureSuccessStatusCode();
            }
        }

        private static string CreateUrl(string uri)
        {
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute) ? uri : uri.CreateUrl();
        }
    }
}

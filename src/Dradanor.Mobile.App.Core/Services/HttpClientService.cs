/*
 * Wraps a named HttpClient from the factory with a retry policy, bearer authorization taken from
 * AppSession, JSON deserialization and error logging. Authenticated GETs go through SendRequest,
 * which rebuilds the request on each attempt and adds the token and the registered header list;
 * GetAsync<T> can skip these headers. PostAsync<T> posts JSON on its own client and returns either
 * the raw string or the deserialized body, and its two-type overload turns any failure into
 * default. CheckResponseStatus logs each non-success status, and EnsureSuccessStatusCode turns it
 * into an exception that triggers a retry.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Polly;
using Polly.Retry;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services
{

    public class HttpClientService : IHttpClientService
    {
        readonly int _maxRetryAttempts = 4;
        readonly TimeSpan _pauseBetweenFailureRetries = TimeSpan.FromMilliseconds(200);
        readonly IHttpClientFactory _httpClientFactory;
        readonly HttpClient _httpClient;
        readonly AsyncRetryPolicy _retryPolicy;
        readonly AppSession _appSession;
        
        public static string Name => "CoreHttpClient";
        

        public HttpClientService(IHttpClientFactory httpClientFactory)
        {
            // Any exception is retried, up to four times with 200 ms between tries, so a call
            // makes at most five attempts and waits 800 ms in total before the last exception
            // propagates.
            _retryPolicy = Policy
                .Handle<HttpRequestException>()
                .Or<Exception>()
                .WaitAndRetryAsync(_maxRetryAttempts, _ => _pauseBetweenFailureRetries);
            _httpClientFactory = httpClientFactory;
            // This shared client serves SendRequest, the headerless GetAsync<T> path, the stream
            // and byte array downloads, and CancelPendingRequests.
            _httpClient = _httpClientFactory.CreateClient(Name);
            // AppSession is resolved once, but AuthResponse is read on every request, so a token
            // set after construction is picked up.
            _appSession = Mvx.IoCProvider.Resolve<AppSession>();
        }

        async Task<HttpResponseMessage> SendRequest(string url, HttpMethod httpMethod, CancellationToken cancellationToken = default)
        {
            // The header is built once before the retry loop, so every attempt carries the same
            // token; with no AuthResponse, the request goes out without an Authorization header.
            AuthenticationHeaderValue authorization = null;
            if (_appSession.AuthResponse != null)
            {
                authorization = new AuthenticationHeaderValue("Bearer", _appSession.AuthResponse.access_token);
            }
            var headers = Mvx.IoCProvider.Resolve<IHttpHeaderValueList>();
            HttpResponseMessage response = null;
            await _retryPolicy.ExecuteAsync(async () =>
            {
                // Without internet access this only waits 100 ms and then sends anyway, leaving
                // the failure to the retry policy.
                if (Microsoft.Maui.Networking.Connectivity.Current.NetworkAccess != Microsoft.Maui.Networking.NetworkAccess.Internet)
                {
                    await Task.Delay(100, cancellationToken);
                }
                // A fresh HttpRequestMessage is created on each attempt because HttpClient refuses
                // to send the same request message twice.
                var request = new HttpRequestMessage(httpMethod, url);
                request.Headers.Authorization = authorization;
                headers.AddHeaders(request);
                response = await _httpClient.SendAsync(request, cancellationToken);
                // CheckResponseStatus only logs; EnsureSuccessStatusCode is what throws and so
                // makes the policy retry.
                CheckResponseStatus(response, url);
                response.EnsureSuccessStatusCode();
            });

            return response;
        }

        public async Task<HttpResponseMessage> GetAsync(string url, CancellationToken cancellationToken = default)
        {
            return await SendRequest(url, HttpMethod.Get, cancellationToken);
        }

        public async Task<T> GetAsync<T>(string url, bool bAddHeaders = true, CancellationToken cancellationToken = default)
        {
            HttpResponseMessage response = null;
            // With bAddHeaders false, the call skips the bearer token and the IHttpHeaderValueList
            // headers but keeps the retry policy.
            if(bAddHeaders)
            {
                response = await SendRequest(url, HttpMethod.Get, cancellationToken);
            }
            else
            {
                await _retryPolicy.ExecuteAsync(async () =>
                {
                    response = await _httpClient.GetAsync(url, cancellationToken);
                    CheckResponseStatus(response, url);
                    response.EnsureSuccessStatusCode();
                });
            }

            using (var stream = await response.Content.ReadAsStreamAsync(cancellationToken))
            using (var textReader = new StreamReader(stream))
            {
                // JsonSerializer.Deserialize uses default options here, which match property names
                // case-sensitively, unlike ReadFromJsonAsync in PostAsync<T>, which uses web
                // defaults.
                var streamData = textReader.ReadToEnd();
#pragma warning disable CA1031 // Do not catch general exception types
                try
                {
                    return JsonSerializer.Deserialize<T>(streamData);
                }
                catch (Exception ex)
                {
                    // Deserialization errors are logged with the URL and then rethrown to the
                    // caller.
                    var logProperties = new Dictionary<string, string>
                    {
                        { LogApplicationObject.CLASS, nameof(HttpClientService) },
                        { LogApplicationObject.METHOD, nameof(GetAsync) },
                        { "URL", url }
                    };
                    Logger.Log(LogType.Error, ex, logProperties);
                    throw ex;
                }
#pragma warning restore CA1031 // Do not catch general exception types
            }
        }

        public void CancelPendingRequests()
        {
            // Only requests on the shared client are cancelled; PostAsync<T> and CheckUrl create
            // their own clients and are not affected.
            _httpClient.CancelPendingRequests();
        }

        public async Task<Stream> GetStreamAsync(string url)
        {
            // Neither download uses the retry policy or the bearer header that SendRequest adds.
            return await _httpClient.GetStreamAsync(url);
        }

        public async Task<byte[]> GetByteArrayAsync(string promotionImageUrl)
        {
            return await _httpClient.GetByteArrayAsync(promotionImageUrl);
        }

        public async Task<HttpResponseMessage> CheckUrl(string url, CancellationToken cancellationToken = default)
        {
            HttpResponseMessage response = null;            
            // Uses an unnamed client with no retries or authorization; a non-success status throws
            // at once.
            var httpClient = _httpClientFactory.CreateClient();    
            response = await httpClient.GetAsync(url, cancellationToken);
            response.EnsureSuccessStatusCode();
            return response;
        }

 
        public async Task<T> PostAsync<T>(string url, object content = null, CancellationToken cancellationToken = default)
        {
            // Each call gets its own client from the factory, so setting its default Authorization
            // header affects only this request.
            var httpClient = _httpClientFactory.CreateClient(Name);
            if (_appSession.AuthResponse != null)
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _appSession.AuthResponse.access_token);
            }
            var jsonString = JsonSerializer.Serialize(content);
            var stringContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

            // The finally block disposes stringContent whether the post succeeds or throws after
            // its retries.
            try
            {
                stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                HttpResponseMessage response = null;

                await _retryPolicy.ExecuteAsync(async () =>
                 {
                     response = await httpClient.PostAsync(url, stringContent, cancellationToken);
                     CheckResponseStatus(response, url);
                     response.EnsureSuccessStatusCode();
                 });
                T result = default(T);
                // For a T of string the raw body is returned; any other T is read as JSON with web
                // defaults, so property names match case-insensitively.
                if (typeof(T) != typeof(string))
                {
                    result = await response.Content.ReadFromJsonAsync<T>(cancellationToken);
                }
                else
                {
                    result = (T)Convert.ChangeType(await response.Content.ReadAsStringAsync(cancellationToken), typeof(T));
                }
               
                return result;
            }
            finally
            {
                stringContent?.Dispose();
            }
        }

        #pragma warning disable CA1031 // Do not catch general exception types
        public async Task<T> PostAsync<T, TRequest>(string uri, TRequest request, CancellationToken cancellationToken = default)
        {
            try
            {
                // Any failure, including one after all retries or a JSON error, is logged and
                // becomes default(T), which is null for reference types, so callers check the
                // result instead of catching.
                return await PostAsync<T>(uri, request, cancellationToken);
            }
            catch(Exception ex)
            {
                Logger.Log(LogType.Error, ex);
            }
            return default(T);
        }
        #pragma warning restore CA1031 // Do not catch general exception types


        /// <summary>
        /// Logs a non-success status with the URL and status code but never throws; in a retry
        /// loop, each failed attempt is logged separately.
        /// </summary>
        void CheckResponseStatus(HttpResponseMessage response, string url)
        {
            if (!response.IsSuccessStatusCode)
            {
                var logProperties = new Dictionary<string, string>()
                {
                    {LogApplicationObject.CLASS, nameof(HttpClientService)},
                    {LogApplicationObject.METHOD, nameof(CheckResponseStatus)},
                    {"URL", url},
                    {"HttpStatusCode", response.StatusCode.ToString() }
                };

                var ex = new HttpRequestException($"HttpClientService error: {response.StatusCode}", null, response.StatusCode);

                Logger.Log(LogType.Error, ex, logProperties);
            }
        }
    }
}

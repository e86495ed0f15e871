/*
 * Handles member summary lookup and session sign-out. GetMemberSummary posts a summary request
 * through the shared HTTP client service and then restarts the session timeout service. If the
 * server flags an unlinked member, it marks the shared AppSession, logs the case and publishes a
 * messenger message. ClearSession revokes the stored refresh token with a client from
 * CreateAuthHttpClient, which sends Basic credentials, and then opens a logout address under
 * PingUriBase in the browser.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Member;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Microsoft.Maui.ApplicationModel;
using Dradanor.Mobile.App.Core.Utils;
using Dradanor.Mobile.App.Core.UserExceptions;

namespace Dradanor.Mobile.App.Core.Services
{
    public class AuthenticationService : BaseService, IAuthenticationService
    {
        private readonly AppConfig _appConfig;
        private readonly AppSession _appSession;

        public AuthenticationService(IHttpClientService httpClientService, AppConfig appConfig, AppSession appSession)
            : base(httpClientService)
        {
            _appConfig = appConfig;
            _appSession = appSession;
        }

        /// <summary>
        /// Both arguments default to null, so a call with neither sends a request with no contract
        /// identifier and no member code.
        /// </summary>
        public async Task<MemberSummaryModel> GetMemberSummary(string contractId = null, int? memberCode = null)
        {
            var memberSummaryRequest = new MemberSummaryRequest()
            {
                ContractIdentifier = contractId,
                MemberCode = memberCode
            };             
            var url = MemberSummaryModel.Url.CreateUri().AbsoluteUri;
            // This overload logs and swallows failures and returns default, so result is null when
            // the call fails after its retries; that is why the checks below are null-safe.
            var result =  await _httpClientService.PostAsync<MemberSummaryModel, MemberSummaryRequest>(url, memberSummaryRequest);
            var session = Mvx.IoCProvider.Resolve<ISessionTimeoutService>();
            // Stop then Start runs after every call, including one whose result is null.
            session?.Stop();
            session?.Start();
            if(result?.IsUnlinkedMember ?? false)
            {
                _appSession.Nonlinkeduser = true;
                Dictionary<string, string> logProperties = new Dictionary<string, string>()
                {
                    {LogApplicationObject.CLASS, nameof(AuthenticationService)},
                    {LogApplicationObject.METHOD, nameof(GetMemberSummary)},
                    {"IsUnlinkedMember", true.ToString() }
                };
                // The exception is only created to carry the message into the log and is never
                // thrown, so the summary is still returned to the caller.
                Logger.Log(LogType.Error, new UnlinkedMemberException("User login : Unlinked Account Warning"), logProperties);
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UnlinkedMemberLoggedInMessage(this));
            }
            return result;
        }

        public async Task ClearSession()
        {
            var endpoint = _appConfig.PingUriBase;
            // Requires _appSession.AuthResponse to be set, because its refresh_token is read here.
            var keyValues = new List<KeyValuePair<string, string>> {
                    new KeyValuePair<string, string>("token", _appSession.AuthResponse.refresh_token),
                    new KeyValuePair<string, string>("token_type_hint", "refresh_token"),
                    new KeyValuePair<string, string>("Accept", "application/x-www-form-urlencoded")                  
                                                                };
            var client = CreateAuthHttpClient(_appConfig);
            client.BaseAddress = new Uri(endpoint);

            var requestContent = new FormUrlEncodedContent(keyValues);
            // The relative path is resolved against the BaseAddress taken from PingUriBase; a
            // trailing slash on PingUriBase keeps its last path segment in the resolved address.
            HttpResponseMessage response = await client.PostAsync("as/revoke_token.oauth2", requestContent);
            // The body is read and discarded and the status is not checked, so the browser step
            // below runs whether or not revocation succeeded.
            await response.Content.ReadAsStringAsync();
            await Browser.OpenAsync(_appConfig.PingUriBase + "idp/startSLO.ping");
        }

        private HttpClient CreateAuthHttpClient(AppConfig appConfig)
        {
            var clientId = appConfig.PingClientID;
            var clientSecret = AppConfig.PingClientSecret;
            // The client ID and secret are joined with a colon and Base64-encoded as UTF-8, the
            // form the Basic scheme expects; for example, ID abc and secret xyz become the
            // encoding of abc:xyz.
            var codedCredentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientId}:{clientSecret}"));
            // A new HttpClient is built on each ClearSession call instead of being taken from the
            // factory used by the other services.
            var client = new HttpClient(GetHttpClientHandler())
            {
                DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Basic", codedCredentials) }
            };

            return client;
        }

        private static HttpClientHandler GetHttpClientHandler()
        {
            var httpClientHandler = Mvx.IoCProvider.IoCConstruct<HttpClientHandler>();
            httpClientHandler.ServerCertificateCustomValidationCallback =
                (message, cert, chain, errors) =>
                {
                    if (errors == System.Net.Security.SslPolicyErrors.None) return true;
                    if (AppConfig.CurrentEnvironment == AppConfig.Environment.Test) return true;
                    return false;
                };
            return httpClientHandler;
        }

        public void TrackUserInformation(UserInfoModel userInfoModel)
        {
        }

    }
}

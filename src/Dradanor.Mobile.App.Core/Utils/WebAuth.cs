/*
 * Signs a member in through an OAuth authorization-code flow in the system browser, then loads
 * their member summary. CheckOAuthCacheAsync skips sign-in when the shared session already holds
 * an auth response. Otherwise it opens the authorize URL, checks the returned state, exchanges the
 * code through RequestTokenAsync and stores the tokens in the session. In both cases it then
 * fetches the member summary and raises MemberSummarySuccess with it. A separate method opens the
 * authenticated provider-search page in the browser.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Utils;
using Dradanor.Mobile.App.Core.Models.Login;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Authentication;

namespace Dradanor.Mobile.App.Core.Utils
{
    public class WebAuth : IWebAuth
    {
        /// <summary>
        /// Sent as redirect_uri in both the authorize URL and the token request; the two values
        /// must match for the code exchange.
        /// </summary>
        private const string CallbackUrl = "bcbslaapp://callback";

        private readonly AppConfig _appConfig;
        private readonly AppSession _appSession;
        private readonly IAuthenticationService _authenticationService;

        public event EventHandler<WebAuthEventArgs> MemberSummarySuccess;

        public WebAuth(AppConfig appConfig, AppSession appSession, IAuthenticationService authenticationService)
        {
            _appConfig = appConfig;
            _appSession = appSession;
            _authenticationService = authenticationService;
        }

        public async Task CheckOAuthCacheAsync()
        {
            if (_appSession.AuthResponse == null)
            {
                // A fresh 32-hex-digit value for each attempt; the server echoes it back and it is
                // compared below.
                var state = Guid.NewGuid().ToString("N");
                var loginUrl = new Uri($"{_appConfig.PingUriBase}as/authorization.oauth2?client_id={_appConfig.PingClientID}&response_type=code&scope=openid%20profile&redirect_uri={Uri.EscapeDataString(CallbackUrl)}&state={state}");

                WebAuthenticatorResult result;
                try
                {
                    result = await GetWebAuthenticatorResult(loginUrl, new Uri(CallbackUrl));
                }
                catch (TaskCanceledException ex)
                {
                    // A cancelled sign-in ends quietly: no tokens are stored and no event is
                    // raised.
                    ex.LogError("Sign-in was cancelled.");
                    return;
                }

                if (result.Get("state") != state)
                {
                    throw new InvalidOperationException("Sign-in answered for another request.");
                }

                // Stored in the session, so the next call skips the browser step.
                _appSession.AuthResponse = await RequestTokenAsync(result.Get("code"));
            }

            var memberSummary = await _authenticationService.GetMemberSummary();
            MemberSummarySuccess?.Invoke(this, new WebAuthEventArgs { Model = memberSummary });
        }

        public async Task SapphireAuthProviderSearchAsync()
        {
            await Browser.OpenAsync(AppConfig.AuthenticatedFindDoctorUriBase);
        }

        public async Task<WebAuthenticatorResult> GetWebAuthenticatorResult(Uri loginUrl, Uri callbackUrl)
        {
            return await WebAuthenticator.AuthenticateAsync(loginUrl, callbackUrl);
        }

        private async Task<AuthResponse> RequestTokenAsync(string code)
        {
            // The Basic credential is the base64 of "clientId:secret".
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_appConfig.PingClientID}:{AppConfig.PingClientSecret}"));
            using var client = new HttpClient { BaseAddress = new Uri(_appConfig.PingUriBase) };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", CallbackUrl }
            });
            var response = await client.PostAsync("as/token.oauth2", form);
            // A non-success reply throws here, so the session gets no tokens.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<AuthResponse>();
        }
    }
}

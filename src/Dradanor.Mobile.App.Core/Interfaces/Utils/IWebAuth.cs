/*
 * Runs web sign-in steps: checking an OAuth cache, a SapphireAuthProviderSearchAsync step, and a
 * web authenticator round trip from a login URI to a callback URI. Subscribers can listen on the
 * MemberSummarySuccess event.
 */
using Dradanor.Mobile.App.Core.Utils;
using Microsoft.Maui.Authentication;

namespace Dradanor.Mobile.App.Core.Interfaces.Utils
{
    public interface IWebAuth
    {
        event EventHandler<WebAuthEventArgs> MemberSummarySuccess;

        Task CheckOAuthCacheAsync();
        Task SapphireAuthProviderSearchAsync();
        Task<WebAuthenticatorResult> GetWebAuthenticatorResult(Uri loginUrl, Uri callbackUrl);
    }
}

// Stand-in for Maui's WebAuthenticatorResult: the parameters of the redirect to the app's callback address.
namespace Microsoft.Maui.Authentication
{
    public class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(IDictionary<string, string> properties)
        {
            Properties = new Dictionary<string, string>(properties);
        }

        public Dictionary<string, string> Properties { get; }

        public string AccessToken => Get("access_token");

        public string RefreshToken => Get("refresh_token");

        public string IdToken => Get("id_token");

        public string Get(string key) => Properties.TryGetValue(key, out var value) ? value : null;
    }
}

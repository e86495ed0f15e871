// Stand-in for Maui's WebAuthenticator: does the phone browser's part, covering the app and following the sign-in server's redirects until one reaches the callback address.
namespace Microsoft.Maui.Authentication
{
    public static class WebAuthenticator
    {
        private const int MaximumRedirects = 10;

        // Host-facing: the browser comes over the app while the member signs in, and hands back to it at the end.
        public static Action BrowserOpened { get; set; }

        public static Action BrowserClosed { get; set; }

        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            BrowserOpened?.Invoke();
            try
            {
                return await FollowRedirects(url, callbackUrl);
            }
            finally
            {
                BrowserClosed?.Invoke();
            }
        }

        private static async Task<WebAuthenticatorResult> FollowRedirects(Uri url, Uri callbackUrl)
        {
            // Only follows HTTP redirects with GET requests, so a sign-in page that waits for
            // input ends the loop; Maui shows a real browser instead.
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var address = url;
            for (var i = 0; i < MaximumRedirects; i++)
            {
                using var response = await client.GetAsync(address);
                var location = response.Headers.Location;
                if (location == null)
                {
                    throw new TaskCanceledException($"Sign-in ended without reaching {callbackUrl} ({(int)response.StatusCode}).");
                }

                address = location.IsAbsoluteUri ? location : new Uri(address, location);
                if (address.AbsoluteUri.StartsWith(callbackUrl.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                {
                    return new WebAuthenticatorResult(ParseParameters(address));
                }
            }

            throw new TaskCanceledException($"Too many redirects before reaching {callbackUrl}.");
        }

        private static Dictionary<string, string> ParseParameters(Uri address)
        {
            var parameters = new Dictionary<string, string>();
            foreach (var part in (address.Query.TrimStart('?') + "&" + address.Fragment.TrimStart('#')).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split('=', 2);
                parameters[Uri.UnescapeDataString(pair[0])] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty;
            }

            return parameters;
        }
    }
}

// Stand-in for the PingFederate sign-in server: authorize (signs in the member of data.json), token, revoke and single log-out; bearer checks for member URLs.
using System.Buffers.Text;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Dradanor.Server;

public static class Auth
{
    public const string SessionKey = "MemberSession";

    private static readonly string[] OpenBusinessPaths =
    {
        "/businessservice/public/",
        "/businessservice/membermobile/v2/featureflags/",
        "/businessservice/membermobile/v2/onlineforms/offices"
    };

    public static void Map(WebApplication app)
    {
        app.MapGet("/sso/as/authorization.oauth2", Authorize);
        app.MapPost("/sso/as/token.oauth2", (Delegate)Token);
        app.MapPost("/sso/as/revoke_token.oauth2", (Delegate)Revoke);
        // This page forgets no session and ignores every query parameter, while PingFederate's
        // single log-out ends the session and can redirect onward.
        app.MapGet("/sso/idp/startSLO.ping", () => Results.Content("<html><body><p>You are signed out.</p></body></html>", "text/html"));
    }

    public static async Task RequireMember(HttpContext context, Func<Task> next)
    {
        var header = context.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            var session = context.State().SessionFor(header["Bearer ".Length..].Trim());
            if (session != null)
                context.Items[SessionKey] = session;
        }

        var path = context.Request.Path.Value ?? string.Empty;
        var isMemberPath = path.StartsWith("/businessservice/", StringComparison.OrdinalIgnoreCase)
            && !OpenBusinessPaths.Any(open => path.StartsWith(open, StringComparison.OrdinalIgnoreCase));
        if (isMemberPath && context.Member() == null)
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            context.Response.Headers.WWWAuthenticate = "Bearer";
            return;
        }

        await next();
    }

    private static IResult Authorize(HttpContext context)
    {
        var query = context.Request.Query;
        var sso = context.Data().Sso;
        if (query["client_id"] != sso.ClientId)
            return OAuthError("invalid_client", "Unknown client_id.", 400);

        if (query["response_type"] != "code")
            return OAuthError("unsupported_response_type", "Only response_type=code is supported.", 400);

        // Any absolute redirect_uri is accepted. PingFederate redirects only to URIs registered
        // for the client.
        string redirectUri = query["redirect_uri"];
        if (string.IsNullOrEmpty(redirectUri) || !Uri.IsWellFormedUriString(redirectUri, UriKind.Absolute))
            return OAuthError("invalid_request", "redirect_uri is missing or not absolute.", 400);

        // code_challenge is neither stored nor checked, so PKCE is not enforced at token time
        // here, unlike PingFederate.
        var code = new AuthorizationCode(ServerState.NewToken(), sso.ClientId, redirectUri, query["scope"], sso.Username, sso.CimKey, DateTime.UtcNow.AddMinutes(5));
        context.State().Codes[code.Code] = code;

        var location = $"{redirectUri}{(redirectUri.Contains('?') ? '&' : '?')}code={Uri.EscapeDataString(code.Code)}";
        string state = query["state"];
        if (!string.IsNullOrEmpty(state))
            location += $"&state={Uri.EscapeDataString(state)}";

        return Results.Redirect(location);
    }

    private static async Task<IResult> Token(HttpContext context)
    {
        if (!context.Request.HasFormContentType)
            return OAuthError("invalid_request", "Expected a form body.", 400);

        var form = await context.Request.ReadFormAsync();
        var clientId = Client(context, form);
        if (clientId == null)
            return ClientError(context);

        // A refresh_token grant gets unsupported_grant_type here, so the refresh token issued
        // below cannot be redeemed. PingFederate serves refresh grants.
        if (form["grant_type"] != "authorization_code")
            return OAuthError("unsupported_grant_type", "Only authorization_code is supported.", 400);

        var state = context.State();
        string codeValue = form["code"];
        if (string.IsNullOrEmpty(codeValue) || !state.Codes.TryRemove(codeValue, out var code) || code.Expires < DateTime.UtcNow)
            return OAuthError("invalid_grant", "The code is unknown, used or expired.", 400);

        if (code.ClientId != clientId || (!string.IsNullOrEmpty(form["redirect_uri"]) && form["redirect_uri"] != code.RedirectUri))
            return OAuthError("invalid_grant", "The code was issued to another client or redirect_uri.", 400);

        var data = context.Data();
        var lifetime = data.Sso.TokenLifetimeSeconds;
        var session = new MemberSession(ServerState.NewToken(), ServerState.NewToken(), code.Username, code.CimKey, DateTime.UtcNow.AddSeconds(lifetime));
        state.Sessions[session.AccessToken] = session;

        return Api.Json(new
        {
            access_token = session.AccessToken,
            refresh_token = session.RefreshToken,
            id_token = IdToken(context, data, code, lifetime),
            token_type = "Bearer",
            expires_in = lifetime
        });
    }

    private static async Task<IResult> Revoke(HttpContext context)
    {
        if (!context.Request.HasFormContentType)
            return OAuthError("invalid_request", "Expected a form body.", 400);

        var form = await context.Request.ReadFormAsync();
        if (Client(context, form) == null)
            return ClientError(context);

        string token = form["token"];
        if (string.IsNullOrEmpty(token))
            return OAuthError("invalid_request", "token is missing.", 400);

        context.State().Forget(token);
        return Results.Ok();
    }

    private static string Client(HttpContext context, IFormCollection form)
    {
        var sso = context.Data().Sso;
        string clientId = form["client_id"];
        string secret = form["client_secret"];

        var header = context.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            try
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header["Basic ".Length..].Trim())).Split(':', 2);
                clientId = WebUtility.UrlDecode(pair[0]);
                secret = pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        return clientId == sso.ClientId && secret == sso.ClientSecret ? clientId : null;
    }

    private static IResult ClientError(HttpContext context)
    {
        context.Response.Headers.WWWAuthenticate = "Basic";
        return OAuthError("invalid_client", "Client authentication failed.", 401);
    }

    private static IResult OAuthError(string error, string description, int statusCode) =>
        Api.Json(new { error, error_description = description }, statusCode);

    private static string IdToken(HttpContext context, ServerData data, AuthorizationCode code, int lifetime)
    {
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var person = data.Person(code.CimKey);
        // The ID token is unsigned: alg is none and the third dot-separated part is empty.
        // PingFederate signs the ID tokens it issues.
        var header = JsonSerializer.SerializeToUtf8Bytes(new { alg = "none", typ = "JWT" });
        var payload = JsonSerializer.SerializeToUtf8Bytes(new
        {
            iss = Api.Root(context.Request) + "sso",
            sub = code.CimKey,
            aud = code.ClientId,
            iat = now,
            exp = now + lifetime,
            preferred_username = code.Username,
            name = person?.Name,
            email = person?.Email
        });

        return $"{Base64Url.EncodeToString(header)}.{Base64Url.EncodeToString(payload)}.";
    }
}

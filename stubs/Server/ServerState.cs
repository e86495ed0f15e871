// Stand-in for the member's back-end: what the server remembers while it runs (sign-in codes, tokens, inquiries, error reports, wallet passes).
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace Dradanor.Server;

public record AuthorizationCode(string Code, string ClientId, string RedirectUri, string Scope, string Username, string CimKey, DateTime Expires);

public record MemberSession(string AccessToken, string RefreshToken, string Username, string CimKey, DateTime Expires);

public record WalletPass(string Id, string ContractId, string CimKey);

public class ServerState
{
    private int _lastId;

    public ConcurrentDictionary<string, AuthorizationCode> Codes { get; } = new();

    public ConcurrentDictionary<string, MemberSession> Sessions { get; } = new();

    public ConcurrentDictionary<string, WalletPass> Passes { get; } = new();

    public ConcurrentQueue<JsonNode> SecureInquiries { get; } = new();

    public ConcurrentQueue<JsonNode> ErrorReports { get; } = new();

    public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

    public int NextId() => Interlocked.Increment(ref _lastId);

    public MemberSession SessionFor(string accessToken)
    {
        if (string.IsNullOrEmpty(accessToken) || !Sessions.TryGetValue(accessToken, out var session))
            return null;

        if (session.Expires > DateTime.UtcNow)
            return session;

        Sessions.TryRemove(accessToken, out _);
        return null;
    }

    public bool Forget(string token)
    {
        var sessions = Sessions.Values.Where(s => s.AccessToken == token || s.RefreshToken == token).ToList();
        foreach (var session in sessions)
        {
            Sessions.TryRemove(session.AccessToken, out _);
        }

        return sessions.Count > 0;
    }
}

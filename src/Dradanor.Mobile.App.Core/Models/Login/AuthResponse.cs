/*
 * Receives a token response. The property names match its snake_case JSON fields, and expires_in
 * is an integer.
 */
namespace Dradanor.Mobile.App.Core.Models.Login;

public class AuthResponse
{
    public string access_token { get; set; }

    public string refresh_token { get; set; }

    public string id_token { get; set; }

    public string token_type { get; set; }

    public int expires_in { get; set; }
}

/*
 * Produces an HMAC-SHA256 hash of a message under a secret key and returns it as a string.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Helpers
{
    public interface IEncodingService
    {
        string GenerateHmacSha256Hash(string secret, string message);
    }
}

/*
 * Produces a Base64 HMAC-SHA256 signature of a message under a secret key.
 */
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidEncodingService : IEncodingService
    {
        public string GenerateHmacSha256Hash(string secret, string message)
        {
            // ASCII encoding turns any character outside 0–127 into '?', so only plain ASCII input
            // gives a signature that matches one computed with UTF-8 elsewhere.
            var encoder = new ASCIIEncoding();

            var key = encoder.GetBytes(secret);
            var msg = encoder.GetBytes(message);

            using var hasher = new HMACSHA256(key);
            // The 32-byte hash always encodes to 44 Base64 characters, ending in one '='.
            return Convert.ToBase64String(hasher.ComputeHash(msg));
        }
    }
}

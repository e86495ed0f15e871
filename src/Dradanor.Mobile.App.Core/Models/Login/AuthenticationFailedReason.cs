/*
 * Reasons a sign-in can fail, read from camel-case JSON strings such as "lockedAccount" or
 * "tempPassword". A string that is not listed here matches no member.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Login
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum AuthenticationFailedReason
    {
        [JsonStringEnumMemberName("invalidCredentials")]
        InvalidCredentials,

        [JsonStringEnumMemberName("lockedAccount")]
        LockedAccount,

        [JsonStringEnumMemberName("tempPassword")]
        TempPassword,

        [JsonStringEnumMemberName("internalServerError")]
        InternalServerError
    }
}

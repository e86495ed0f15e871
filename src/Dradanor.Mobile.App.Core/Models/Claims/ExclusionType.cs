/*
 * Lists claim exclusion kinds, read and written in JSON as strings such as "NotDefined". The JSON
 * text comes from each attribute, so a member can be renamed without changing the JSON as long as
 * its attribute text stays the same.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ExclusionType
    {
        [JsonStringEnumMemberName("NotDefined")]
        NotDefined,

        [JsonStringEnumMemberName("CopayAndCoinsurance")]
        CopayAndCoinsurance,

        [JsonStringEnumMemberName("Exclusion")]
        Exclusion,

        [JsonStringEnumMemberName("NonCoveredAmount")]
        NonCoveredAmount,

        [JsonStringEnumMemberName("MemberDiscount")]
        MemberDiscount,

        [JsonStringEnumMemberName("HealthReimbursementArrangement")]
        HealthReimbursementArrangement
    }
}

/*
 * Tells whether a deductible is counted in currency or in members, read from "currency" or
 * "memberCount" in JSON.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum DeductibleUnitTypeModel
    {
        [JsonStringEnumMemberName("currency")]
        Currency,

        [JsonStringEnumMemberName("memberCount")]
        MemberCount
    }
}

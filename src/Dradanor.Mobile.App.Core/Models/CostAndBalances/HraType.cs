/*
 * HRA entry kind, read from the JSON strings "contribution" and "distribution" for Contribution
 * and Distribution.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum HraType
    {
        [JsonStringEnumMemberName("contribution")]
        Contribution,

        [JsonStringEnumMemberName("distribution")]
        Distribution
    }
}

/*
 * Deductible kind as it appears in JSON, where "medical" and "dental" map to Medical and Dental.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum DeductibleTypesModel
    {
        [JsonStringEnumMemberName("medical")]
        Medical,

        [JsonStringEnumMemberName("dental")]
        Dental
    }
}

/*
 * Lists copay kinds, serialized in JSON as camel-case strings such as "eyeWear" for EyeWear and
 * "qbpc" for Qbpc. Incoming JSON has to match the attribute text, not the member name.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum CopayTypesModel
    {
        [JsonStringEnumMemberName("physician")]
        Physician,

        [JsonStringEnumMemberName("specialty")]
        Specialty,

        [JsonStringEnumMemberName("qbpc")]
        Qbpc,

        [JsonStringEnumMemberName("eyeWear")]
        EyeWear,

        [JsonStringEnumMemberName("eyeHealthExam")]
        EyeHealthExam,

        [JsonStringEnumMemberName("physicianEpo")]
        PhysicianEpo,

        [JsonStringEnumMemberName("specialtyEpo")]
        SpecialtyEpo
    }
}

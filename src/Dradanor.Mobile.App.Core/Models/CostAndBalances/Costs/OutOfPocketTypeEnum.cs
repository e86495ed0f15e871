/*
 * Lists out-of-pocket kinds. Only the AllOtherProviders member is marked with
 * OutOfPocketTypeConverter from the app's converter helpers.
 */
using Dradanor.Mobile.App.Core.Helpers.Converters;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum OutOfPocketTypeEnum
    {
        InNetwork,
        OutOfNetwork,
        PreferredProviders,
        [System.Text.Json.Serialization.JsonConverter(typeof(OutOfPocketTypeConverter))]
        AllOtherProviders,
        EpoProviders,
        FullyIntegrated
    }
}

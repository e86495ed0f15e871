/*
 * Maps the JSON fields ProviderId and ProviderName onto Id and Name. ToString returns Name, which
 * is null when unset.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimProvider
{
    [JsonPropertyName("ProviderId")]
    public string Id { get; set; }

    [JsonPropertyName("ProviderName")]
    public string Name { get; set; }

    public override string ToString()
    {
        return Name;
    }
}

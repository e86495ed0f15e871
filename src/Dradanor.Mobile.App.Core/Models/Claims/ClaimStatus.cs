/*
 * A status option whose Name and ToString both return DisplayName; Name is left out of JSON.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimStatus
{
    public string DisplayName { get; set; }

    public string Id { get; set; }

    [JsonIgnore]
    public string Name => DisplayName;

    public override string ToString()
    {
        return DisplayName;
    }
}

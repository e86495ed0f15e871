/*
 * Receives the JSON "Provider" array as ClaimProviders. IsValid returns true in every case, even
 * when the list is null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimProvidersModel : BaseModel
{
    public static string GetUri => "MemberMobile/v2/Claims/GetListOfProvidersByMember";

    [JsonPropertyName("Provider")]
    public List<ClaimProvider> ClaimProviders { get; set; }

    public override bool IsValid()
    {
        return true;
    }
}

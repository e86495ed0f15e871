/*
 * Holds a page of claim groups together with its ResultSetId. NumClaims counts groups, not
 * individual claims, and IsValid accepts any non-null list, including an empty one.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimsModel : BaseModel
{
    public static string GetUri => "MemberMobile/v2/Claims/ClaimGroups";

    public string ResultSetId { get; set; }

    List<ClaimGroup>? _claimGroups;

    [JsonPropertyName("ClaimGroups")]
    public List<ClaimGroup>? ClaimGroups
    {
        get => _claimGroups;
        set => _claimGroups = value;
    }

    public int NumClaims => _claimGroups?.Count ?? 0;

    public override bool IsValid()
    {
        return ClaimGroups != null;
    }
}

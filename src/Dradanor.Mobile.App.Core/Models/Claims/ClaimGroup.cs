/*
 * Groups a list of Claim entries under one ClaimId, with totals, provider, member and status, and
 * exposes them as display strings. The three amounts read "Pending" while Status is "In Progress".
 * The group date is the earliest service date among Claims and is cached once computed. Claims can
 * round-trip through the SerializedClaims string, which System.Text.Json skips when the group
 * itself is serialized, as it skips SavedClaim and every computed display property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class ClaimGroup
{
    /// <summary>
    /// Holds the earliest service date once GroupClaimDate has computed it and is never cleared, so
    /// later changes to Claims do not move it.
    /// </summary>
    DateTime? _groupClaimDate;
    public string ClaimId { get; set; }

    public List<Claim>? Claims { get; set; }
    /// <summary>
    /// With no claims, SerializedClaims is left unchanged, so an older serialized value can
    /// survive.
    /// </summary>
    public void SerializeClaims()
    {
        if (Claims == null || Claims.Count == 0)
        {
            return;
        }

        SerializedClaims = JsonSerializer.Serialize(Claims);
    }

    /// <summary>
    /// Replaces Claims only when SerializedClaims has text; a null or empty string leaves the
    /// current Claims in place.
    /// </summary>
    public void DeserializeClaims()
    {
        if (!string.IsNullOrEmpty(SerializedClaims))
        {
            Claims = JsonSerializer.Deserialize<List<Claim>>(SerializedClaims);
        }
    }

    [JsonIgnore]
    public string SerializedClaims { get; set; }

    public string Provider { get; set; }

    public double TotalCharged { get; set; }

    public double TotalCovered { get; set; }

    public double TotalMayOwe { get; set; }

    public string Status { get; set; }

    public int NumClaims { get; set; }

    public string Member { get; set; }

    public bool IsPharmacyClaim { get; set; }

    public bool ShowClaimDetails { get; set; }

    public bool IsShowClaimDetails { get; set; }

    [JsonIgnore]
    public string ChargedAmount
    {
        get
        {
            // This is an exact, case-sensitive match. Any other status, including null, shows the
            // formatted TotalCharged.
            if (Status == "In Progress")
            {
                return "Pending";
            }

            return TotalCharged.GetDollarValue();
        }
    }

    [JsonIgnore]
    public string CoveredAmount
    {
        get
        {
            if (Status == "In Progress")
            {
                return "Pending";
            }

            return TotalCovered.GetDollarValue();
        }
    }

    [JsonIgnore]
    public string OweAmount
    {
        get
        {
            if (Status == "In Progress")
            {
                return "Pending";
            }

            return TotalMayOwe.GetDollarValue();
        }
    }

    [JsonIgnore]
    public string GroupClaimDate
    {
        get
        {
            if (_groupClaimDate != null)
            {
                return _groupClaimDate.GetShortDate();
            }
            else if (Claims == null || !Claims.Any())
            {
                return null;
            }
            
            // Takes the minimum ServiceDate across all claims; for example, claims dated the 3rd
            // and the 1st give the 1st.
            _groupClaimDate = Claims.Min(t => t.ServiceDate);

            return _groupClaimDate.GetShortDate();
        }
    }

    [JsonIgnore]
    public bool SavedClaim { get; set; }

    [JsonIgnore]
    public string SavedClaimText
    {
        get => SavedClaim ? "Saved" : "Save";
    }

    [JsonIgnore]
    public string FormattedMemberName => $"Member: {Member}";

    /// <summary>
    /// A null list counts as 0, giving "Charges (0)".
    /// </summary>
    [JsonIgnore]
    public string ChargeDescriptionAlways => $"Charges ({Claims?.Count ?? 0})";

    /// <summary>
    /// Only more than one claim gives "Charges (n)"; a single claim, no claims or a null list give
    /// "Details".
    /// </summary>
    [JsonIgnore]
    public string ChargeDescription => Claims is { Count: > 1 } ? $"Charges ({Claims.Count()})" : "Details";

    [JsonIgnore]
    public string ChargeDescriptionLong
    {
        get
        {
            if (Claims == null)
            {
                return "";
            }

            // Example: 1 gives "There is 1 charge for this claim.", 3 gives "There are 3 charges
            // for this claim.", and 0 takes the plural form.
            var chargeCount = Claims.Count;
            return $"There {(chargeCount == 1 ? "is" : "are")} {chargeCount} {(chargeCount == 1 ? "charge" : "charges")} for this claim.";
        }
    }
}

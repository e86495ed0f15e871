/*
 * Holds one claim as a row in a claims list, with raw amounts and dates plus read-only strings
 * built from them for display. The properties marked JsonIgnore are either local state or derived
 * text, so they are skipped when the model is serialized. The three amount strings share one rule:
 * a claim whose Status is "In Progress" shows "Pending" instead of a figure.
 */
using System;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Models.Claims
{
    public class Claim
    {
        public string ProviderName { get; set; }

        public DateTime ServiceDate { get; set; }

        /// <summary>
        /// Formatted with the standard "d" short-date pattern of the current culture, so the same
        /// date reads differently by device locale.
        /// </summary>
        public string ServiceDateString { get { return ServiceDate.ToString("d"); } }

        public string FormattedMember { get; set; }

        public string Status { get; set; }

        public string ClaimIdentifier { get; set; }

        public string ClaimSequenceNumber { get; set; }

        public double? Charged { get; set; }

        public double? Covered { get; set; }

        public double? MayOwe { get; set; }

        public bool IsPharmacyClaim { get; set; }

        public bool ShowClaimDetails { get; set; }

        /// <summary>
        /// Set only on the device and never read from or written to JSON; SavedClaimText switches
        /// between "Saved" and "Save" from it.
        /// </summary>
        [JsonIgnore]
        public bool SavedClaim { get; set; }

        [JsonIgnore]
        public string SavedClaimText { get { return SavedClaim ? "Saved" : "Save"; } }

        [JsonIgnore]
        public string FormattedMemberName => $"Member: {FormattedMember}";

        /// <summary>
        /// The Status check is an exact, case-sensitive string match, so only "In Progress" gives
        /// "Pending"; other statuses pass the nullable amount to the GetDollarValue extension.
        /// </summary>
        [JsonIgnore]
        public string ChargedAmount { get { return Status == "In Progress" ? "Pending" : Charged.GetDollarValue(); } }

        [JsonIgnore]
        public string CoveredAmount { get { return Status == "In Progress" ? "Pending" : Covered.GetDollarValue(); } }

        [JsonIgnore]
        public string OweAmount { get { return Status == "In Progress" ? "Pending" : MayOwe.GetDollarValue(); } }
    }
}

/*
 * Holds the detail of one claim as returned from the ClaimDetail endpoint and turns it into
 * display strings. Raw nullable amounts and dates come from JSON; computed properties format them
 * through the GetDecimalValue, GetDollarValue and GetShortDate extensions. Most amount strings go
 * through ShowValue, which swaps in a placeholder while ClaimStatus is "In Progress".
 * ProcessExclusions reads ExclusionReasons and fills the footnote markers and FootnoteText. Call
 * it before reading the amount strings, because until then the footnote properties are null and
 * add nothing.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Claims
{
    public class ClaimDetailResponse : BaseModel
    {
        /// <summary>
        /// A relative path, so the base address is combined with it elsewhere.
        /// </summary>
        public static string GetUri { get => "MemberMobile/v2/Claims/ClaimDetail"; }

        public override bool IsValid()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each null part counts as zero. Example: PaidToProvider 100, PaidToMember null and
        /// OtherCarrierPaymentAmount 25 give 125. The result is never null, so HealthPaid always
        /// has a number to format.
        /// </summary>
        [JsonIgnore]
        public double HealthPlanPaid => (PaidToProvider.HasValue ? PaidToProvider.Value : 0.0) +
            (PaidToMember.HasValue ? PaidToMember.Value : 0.0) +
            (OtherCarrierPaymentAmount.HasValue ? OtherCarrierPaymentAmount.Value : 0.0);

        public DateTime? BeginningServiceDate { get; set; }

        public double? ChargeAmount { get; set; }

        public string CheckIdentifier { get; set; }

        public string ClaimIdentifier { get; set; }

        public string ClaimNumber { get; set; }

        public string ClaimSequence { get; set; }

        public string ClaimStatus { get; set; }

        public double? CoinsuranceAmount { get; set; }

        public double? CopayAmount { get; set; }

        public double? DeductibleAmount { get; set; }

        public DateTime? EndingServiceDate { get; set; }

        public List<ClaimExclusion> ExclusionReasons { get; set; }

        public double? ExcludedAmount { get; set; }

        public double? NetworkDiscountAmount { get; set; }

        public double? NonCoveredAmount { get; set; }

        public double? OtherCarrierPaymentAmount { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientLastName { get; set; }

        public DateTime? PaymentDate { get; set; }

        public string PaymentRecipient { get; set; }

        public string ProcessingSystem { get; set; }

        public string ProviderName { get; set; }

        public DateTime? ReceivedDate { get; set; }

        public string SubscriberIdentifier { get; set; }

        public string SubscriberName { get; set; }

        public string TypeOfService { get; set; }

        public double? CoinsuranceAndCopay { get; set; }

        public double? MemberLiability { get; set; }

        public double? PaidToMember { get; set; }

        public double? PaidToProvider { get; set; }

        public bool IsLocationValid { get; set; }

        #region Binded Strings

        public string MemberName => PatientFirstName + " " + PatientLastName;

        /// <summary>
        /// The separator and the end date appear only when EndingServiceDate has a value and its
        /// short date differs from the beginning date. Examples: a null end or the same day gives
        /// one date; two different days give "begin - end". The condition is evaluated twice, once
        /// for " - " and once for the end date.
        /// </summary>
        public string ServiceDate => BeginningServiceDate.GetShortDate() +
            (!EndingServiceDate.HasValue || BeginningServiceDate.GetShortDate().Equals(EndingServiceDate
                .GetShortDate()) ? string.Empty : " - ") +
            (!EndingServiceDate.HasValue || BeginningServiceDate.GetShortDate().Equals(EndingServiceDate
                .GetShortDate()) ? string.Empty : EndingServiceDate.GetShortDate());

        /// <summary>
        /// Returns an empty string instead of formatting when the date is missing; otherwise it
        /// uses the culture's short-date pattern.
        /// </summary>
        public string ReceivedDateString
        {
            get
            {
                if (!ReceivedDate.HasValue) return string.Empty;

                return ReceivedDate.Value.ToString("d");
            }
        }

        public string PaidDateString
        {
            get
            {
                if (!PaymentDate.HasValue) return string.Empty;

                return PaymentDate.Value.ToString("d");
            }
        }

        /// <summary>
        /// The footnote is appended in both branches. Example: an in-progress claim with
        /// NetworkDiscount and footnote "⁴" gives " - ⁴", and a processed one gives the amount
        /// followed by "⁴". The status match is exact and case-sensitive.
        /// </summary>
        public string ShowValue(string amount, string footnote = "", string value = " - ")
        {
            return $"{(ClaimStatus == "In Progress" ? value: amount)}{footnote}";
        }

        public string AmountCharged => ShowValue(ChargeAmount.GetDecimalValue());

        public string NetworkDiscount => ShowValue(NetworkDiscountAmount.GetDecimalValue(), MemberDiscountFootnote);

        public string NotCovered => ShowValue(NonCoveredAmount.GetDecimalValue(), NonCoveredFootnote);

        public string HealthPaid => ShowValue(HealthPlanPaid.GetDecimalValue());

        /// <summary>
        /// The footnote is concatenated into the amount argument, so for an in-progress claim only
        /// the placeholder is shown and the "*" marker is not. Exclusions and CoPayAmountStr handle
        /// their footnotes the same way.
        /// </summary>
        public string PaidProvider => ShowValue(PaidToProvider.GetDecimalValue() + HealthReimbursementArrangementFootnote);

        public string PaidMember => ShowValue(PaidToMember.GetDecimalValue());

        public string OtherInsurance => ShowValue(OtherCarrierPaymentAmount.GetDecimalValue());

        public string Exclusions => ShowValue($"{ExcludedAmount.GetDecimalValue()}{ExclusionFootnote}");

        public string Deductible => ShowValue(DeductibleAmount.GetDecimalValue());

        public string CoPayAmountStr => ShowValue(CoinsuranceAndCopay.GetDecimalValue() + CopayFootnote);

        /// <summary>
        /// Uses dollar formatting instead of decimal formatting and "Pending" instead of " - "
        /// while the claim is in progress.
        /// </summary>
        public string AmountYouOwe => ShowValue(MemberLiability.GetDollarValue(), string.Empty, "Pending");

        /// <summary>
        /// The footnote properties stay null until ProcessExclusions sets the one matching each
        /// exclusion type; a null footnote adds nothing when interpolated.
        /// </summary>
        public string MemberDiscountFootnote { get; set; }

        public string CopayFootnote { get; set; }

        public string ExclusionFootnote { get; set; }

        public string NonCoveredFootnote { get; set; }

        public string FootnoteText { get; set; }

        public string HealthReimbursementArrangementFootnote { get; set; }

        #endregion Binded Strings

        /// <summary>
        /// Builds one line per exclusion. Each line has the marker for its type, if the type has
        /// one, then the type name and the message. Example: a single CopayAndCoinsurance entry
        /// with message M sets CopayFootnote to "¹" and FootnoteText to "¹ CopayAndCoinsurance: M"
        /// plus a newline.
        /// </summary>
        public void ProcessExclusions()
        {
            string footnoteText = "";

            // A null list returns before FootnoteText is assigned, so it keeps its earlier value.
            // An empty list sets it to "".
            if (ExclusionReasons == null) { return; }
            foreach (ClaimExclusion exclusion in ExclusionReasons)
            {
                switch (exclusion.ExclusionType)
                {
                    case ExclusionType.CopayAndCoinsurance:
                        CopayFootnote = "¹";
                        footnoteText += $"{CopayFootnote} ";
                        break;
                    case ExclusionType.Exclusion:
                        ExclusionFootnote = "²";
                        footnoteText += $"{ExclusionFootnote} ";
                        break;
                    case ExclusionType.NonCoveredAmount:
                        NonCoveredFootnote = "³";
                        footnoteText += $"{NonCoveredFootnote} ";
                        break;
                    case ExclusionType.MemberDiscount:
                        MemberDiscountFootnote = "⁴";
                        footnoteText += $"{MemberDiscountFootnote} ";
                        break;
                    case ExclusionType.HealthReimbursementArrangement:
                        HealthReimbursementArrangementFootnote = "*";
                        footnoteText += $"{HealthReimbursementArrangementFootnote} ";
                        break;
                }
                // Runs for every exclusion, including types with no case above, which get a line
                // with no marker. A repeated type adds its marker and a line again.
                footnoteText += $"{exclusion.ExclusionType}: {exclusion.Message}{Environment.NewLine}";

            }
            FootnoteText = footnoteText;
        }
    }

    /// <summary>
    /// One exclusion entry: its type picks the footnote marker, and its message becomes the
    /// footnote text.
    /// </summary>
    public class ClaimExclusion
    {
        public ExclusionType ExclusionType { get; set; }

        public string Message { get; set; }
    }
}

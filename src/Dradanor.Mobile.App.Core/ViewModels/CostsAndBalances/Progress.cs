/*
 * Tracks one member's progress toward a limit: Max is the total, Remaining is what is left, and
 * the text properties derive the paid amount, the remaining amount and a percentage from them on
 * each read.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;
    using System;

    public class Progress : CostDisplay
    {
        #region Properties

        public string MemberName { get; set; }

        public float Remaining { get; set; }

        public string AmountRemainingText
        {
            get { return Remaining.GetDollarValue(); }
        }

        public string AmountPaidText
        {
            get
            {
                // Max - Remaining is a float?, so a null Max passes null to the formatter. The
                // result is prefixed with a minus sign.
                return String.Format("-{0}", (Max - Remaining).GetDollarPaddingValue());
            }
        }

        public string DeductibleType { get; set; }

        public float? Max { get; set; }

        public bool IsUnlimited { get; set; }

        public string MaxText
        {
            get { return Max.GetDollarPaddingValue(); }
        }

        /// <summary>
        /// Example: Max 1000 and Remaining 250 give (750 / 1000 * 100) = 75. Max 0 or Remaining 0
        /// returns 100, which also avoids dividing by zero, and a null Max returns 0. The cast
        /// truncates, so 99.9 becomes 99, and a Remaining above Max gives a negative value.
        /// </summary>
        public int PercentComplete
        {
            get
            {
                if (Max.HasValue)
                {
                    if (Equals(Max, 0f) || Equals(Remaining, 0f))
                    {
                        return 100;
                    }

                    return (int)((Max - Remaining) / Max * 100)!.Value;
                }

                return 0;
            }
        }

        public string DisplayName
        {
            get
            {
                // The " // " separator appears only when both the name and the type are non-empty.
                // For example, "Name" and "Family" give "Name // Family", and "Name" alone gives
                // "Name".
                return $"{MemberName}{(string.IsNullOrEmpty(DeductibleType) || string.IsNullOrEmpty(MemberName) ? string.Empty : " // ")}{DeductibleType}";
            }
        }

        #endregion Properties
    }
}

/*
 * Holds health reimbursement arrangement amounts for display, pairing each float amount with a
 * fixed label and a formatted string computed on every read. Carryover, allocation and
 * distribution use GetDollarPaddingValue, while the account balance uses GetDollarValue. The
 * amounts are plain auto-properties that raise no change notification, so bound formatted text
 * changes only when it is read again.
 */
namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    using Dradanor.Mobile.App.Core.ApplicationObjects;

    public class HealthReimbursementArrangementCostDisplay : CostDisplay
    {
        #region Properties

        public string PriorYearCarryoverText => "Carryover (Prior Year)";

        public float PriorYearCarryover { get; set; }

        public string PriorYearCarryoverFormatted
        {
            get { return PriorYearCarryover.GetDollarPaddingValue(); }
        }

        public string AnnualAllocationText => "Total Contribution (Current Year)";

        public float AnnualAllocation { get; set; }

        public string AnnualAllocationFormatted
        {
            get { return AnnualAllocation.GetDollarPaddingValue(); }
        }

        public string AnnualDistributionText => "Total Distribution (Current Year)";

        public float AnnualDistribution { get; set; }

        public string AnnualDistributionFormatted
        {
            get { return AnnualDistribution.GetDollarPaddingValue(); }
        }

        public string AccountBalanceText => "Account Balance";

        public float AccountBalance { get; set; }

        /// <summary>
        /// Unlike the other three amounts, the balance uses GetDollarValue instead of the padded
        /// variant.
        /// </summary>
        public string AccountBalanceFormatted
        {
            get { return AccountBalance.GetDollarValue(); }
        }

        #endregion Properties
    }
}

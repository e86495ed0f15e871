/*
 * Pairs a visit type with its copay amount, both held as strings.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class CopayModel
    {
        public string VisitType { get; set; }

        public string Amount { get; set; }
    }
}

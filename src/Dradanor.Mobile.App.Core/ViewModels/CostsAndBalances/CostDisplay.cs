using Dradanor.Mobile.App.Core.Interfaces.Section;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;

namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    /// <summary>
    /// Item in a sub-section list. CostType drives sorting and the icon, and Details carries the
    /// secondary line.
    /// </summary>
    public class CostDisplay : ISubSection
    {
        /// <summary>
        /// CostsAndBalances type for sorting and setting icons
        /// </summary>
        public CostsAndBalancesType CostType { get; set; }

        /// <summary>
        /// Cost text to show 
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Further details about the cost. Ex 0/10 family
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Views that render the object directly through ToString show the cost text, or null when
        /// Text is unset.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}

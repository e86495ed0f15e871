using Dradanor.Mobile.App.Core.Interfaces.Section;
using Dradanor.Mobile.App.Core.Models.CostAndBalances;
using System.Collections.Generic;
using System.Linq;

namespace Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances
{
    /// <summary>
    /// Represents a section of the cost and balances UI
    /// </summary>
    public class CostDisplayModel : ISection
    {
        /// <summary>
        /// CostsAndBalances type for sorting and setting icons
        /// </summary>
        public CostsAndBalancesType CostType { get; set; }
        /// <summary>
        /// Header text to display
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// List of values to display in the section
        /// </summary>
        public List<CostDisplay> Values { get; set; }

        /// <summary>
        /// Values exposed as sub sections to enable expandable lists
        /// </summary>
        public List<ISubSection> SubSections
        {
            get
            {
                // This builds a new list on each read, so adding to or removing from the result
                // does not change Values. A null Values gives null.
                return Values?.Cast<ISubSection>().ToList();
            }
            set
            {
                // Items that are not CostDisplay are dropped without error, so writing a mixed
                // list can shorten it. Null clears Values.
                Values = value?.OfType<CostDisplay>().ToList();
            }
        }

        /// <summary>
        /// String representation of sections
        /// </summary>
        public override string ToString()
        {
            // The header is the section's text, so a section without a header shows null.
            return Header;
        }
    }

    /// <summary>
    /// Represents a section containing QPC info in an item list
    /// </summary>
    public class CostImageDisplay : CostDisplay
    {
        /// <summary>
        /// True when dealing with a QPC doctor
        /// </summary>
        public bool Qbpc { get; set; }
    }
}

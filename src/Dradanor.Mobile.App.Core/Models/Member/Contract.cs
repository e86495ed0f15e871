/*
 * Identifies a contract by index, name and number.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class Contract
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        /// <summary>
        /// Equality uses only Index and Number, so two contracts that differ only in Name are
        /// equal. GetHashCode combines the same two fields, which keeps dictionaries and sets
        /// consistent with Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Contract other && Index == other.Index && Number == other.Number;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Index, Number);
        }
    }
}

/*
 * Display model for an out-of-pocket amount, where a missing maximum means unlimited.
 * NoOutOfPocketModel stands in when no amount exists.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class OutOfPocketModel
    {
        public string Description { get; set; }
        public float? Maximum { get; set; }
        public MemberModel MemberView { get; set; }
        public float Remaining { get; set; }
        /// <summary>
        /// True only when Maximum is null. The four-argument constructor always sets it, so only
        /// the parameterless constructor or the setter can give an unlimited value.
        /// </summary>
        public bool IsUnlimited { get { return !Maximum.HasValue; } }

        public OutOfPocketModel(MemberModel memberView, float remaining, string description, float maximum)
        {
            MemberView = memberView;
            Remaining = remaining;
            Description = description;
            Maximum = maximum;
        }

        public OutOfPocketModel() { }

        public override string ToString()
        {
            // Example: Description "Family", member null, Maximum 3000, Remaining 1200 gives
            // "Family  3000 1200 " with a double space and a trailing space.
            return $"{Description} {(MemberView != null ? MemberView.Name : "")} {Maximum} {Remaining} ";
        }
    }

    /// <summary>
    /// Fixed-message placeholder whose ToString returns the message, which contains an embedded
    /// line break.
    /// </summary>
    public class NoOutOfPocketModel : OutOfPocketModel
    {
        public string Message { get { return "There is no out of pocket amount linked to\nthis account"; } }
        public override string ToString()
        {
            return Message;
        }
    }
}

/*
 * Display model for one deductible, with numbers, their labels, the member and the classification.
 * NoDeductibleModel takes its place when no deductible exists, and its ToString returns a fixed
 * message instead of the figures.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances
{
    public class DeductibleModel
    {
        public DeductibleClasificationFlags ClassificationFlag { get; set; }
        public string Description { get; set; }
        public float? Maximum { get; set; }
        public string MaximumText { get; set; }
        public MemberModel MemberView { get; set; }
        public float Remaining { get; set; }
        public string RemainingText { get; set; }
        public DeductibleUnitTypeModel UnitType { get; set; }
        public bool QBPC { get; set; }

        /// <summary>
        /// The float maximum is stored into a nullable property, so this constructor always leaves
        /// Maximum set. Only the parameterless constructor leaves it null.
        /// </summary>
        public DeductibleModel(float maximum, string maximumText, float remaining, string remainingText, string description, MemberModel memberView, DeductibleUnitTypeModel unitType, DeductibleClasificationFlags classificationFlag, bool qbpc)
        {
            QBPC = qbpc;
            Maximum = maximum;
            MaximumText = maximumText;
            Remaining = remaining;
            RemainingText = remainingText;
            Description = description;
            MemberView = memberView;
            UnitType = unitType;
            ClassificationFlag = classificationFlag;
        }

        public DeductibleModel() { }

        /// <summary>
        /// Example: Description "Medical", member "Pat", MaximumText "Max", Maximum 500,
        /// RemainingText "Left", Remaining 200 gives "Medical Pat Max 500 Left 200". A null member
        /// leaves a double space.
        /// </summary>
        public override string ToString()
        {
            return $"{Description} {(MemberView != null ? MemberView.Name : "")} {MaximumText} {Maximum} {RemainingText} {Remaining}";
        }

    }

    /// <summary>
    /// Placeholder for accounts with no deductible; its numeric fields stay at their defaults.
    /// </summary>
    public class NoDeductibleModel : DeductibleModel
    {
        public string Message { get { return "There is no deductible linked to this account"; } }
        public override string ToString()
        {
            return Message;
        }
    }
}

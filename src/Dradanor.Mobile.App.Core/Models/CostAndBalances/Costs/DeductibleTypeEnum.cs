/*
 * Lists deductible kinds, mixing network groups, periods such as Lifetime and Annual, and a
 * PregnancyCare entry.
 */
namespace Dradanor.Mobile.App.Core.Models.CostAndBalances.Costs
{
    public enum DeductibleTypeEnum
    {
        InNetwork,
        OutOfNetwork,
        Integrated,
        PreferredProvider,
        AllOther,
        EpoProvider,
        Qbpc,
        DentalInNetwork,
        Lifetime,
        Annual,
        AnnualEpo,
        PregnancyCare
    }
}

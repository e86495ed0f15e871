/*
 * Combinable tier flags: OneTwo equals 3 and OneTwoThree equals 7, while EnhancedTier1 is in
 * neither.
 */
using System;

namespace Dradanor.Mobile.App.Core.ApplicationObjects.Enums
{
    [Flags]
    public enum Tiers
    {
        Tier1 = 1,
        Tier2 = 2,
        Tier3 = 4,
        EnhancedTier1 = 8,
        OneTwo = Tier1 | Tier2,
        OneTwoThree = Tier1 | Tier2 | Tier3
    }
}

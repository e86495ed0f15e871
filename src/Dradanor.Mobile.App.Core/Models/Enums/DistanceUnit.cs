/*
 * Selects miles or kilometers as the unit for distances.
 */
namespace Dradanor.Mobile.App.Core.Models.Enums
{
    public enum DistanceUnit
    {
        Miles,
        Kilometers
    }
}

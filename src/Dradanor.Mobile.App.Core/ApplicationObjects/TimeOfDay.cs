/*
 * Parts of the day, returned by GetTimeOfDay from a date's hour.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public enum TimeOfDay
    {
        Morning,
        Afternoon,
        Evening
    }
}

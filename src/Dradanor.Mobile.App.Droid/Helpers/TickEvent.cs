/*
 * Delegate type for a tick notification carrying the milliseconds left until finish.
 */
namespace Dradanor.Mobile.App.Droid.Helpers
{
    public delegate void TickEvent(long millisUntilFinished);
}

/*
 * Parameterless delegate type for a finish notification.
 */
namespace Dradanor.Mobile.App.Droid.Helpers
{
    public delegate void FinishEvent();
}

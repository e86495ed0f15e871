/*
 * Starts a timer that runs an action on each tick, and can destroy that timer.
 */
namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface ITimerService
    {
        void StartTimer(Action onTickAction, int repeatInterval = 0);
        void DestroyTimer();
    }
}

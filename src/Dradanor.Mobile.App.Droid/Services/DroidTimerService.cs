/*
 * Runs one callback timer at a time on top of a countdown. A positive repeatInterval fires the
 * callback every that many milliseconds until the timer is destroyed; otherwise it fires once
 * after 250 milliseconds. Starting a new timer destroys the current one.
 */
using System;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Droid.Helpers;

namespace Dradanor.Mobile.App.Droid.Services
{
    public class DroidTimerService : ITimerService
    {
        private const int DefaultDelay = 250;

        private DroidCountDown _countDown;

        public void StartTimer(Action onTickAction, int repeatInterval = 0)
        {
            DestroyTimer();

            var interval = repeatInterval > 0 ? repeatInterval : DefaultDelay;
            var countDown = new DroidCountDown(interval, interval);
            countDown.Finish += () =>
            {
                // A countdown that has been replaced or destroyed does nothing when it finishes.
                if (_countDown != countDown)
                {
                    return;
                }

                if (repeatInterval > 0)
                {
                    countDown.Start();
                }
                else
                {
                    _countDown = null;
                }

                onTickAction?.Invoke();
            };

            _countDown = countDown;
            countDown.Start();
        }

        public void DestroyTimer()
        {
            _countDown?.Cancel();
            _countDown = null;
        }
    }
}

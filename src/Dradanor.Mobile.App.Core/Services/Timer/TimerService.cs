/*
 * Implements the timer interface with two methods whose bodies are empty, so starting or
 * destroying a timer through this class does nothing and never calls the tick action.
 */
using Dradanor.Mobile.App.Core.Interfaces;
using System;

namespace Dradanor.Mobile.App.Core.Services.Timer
{

    class TimerService : ITimerService
    {
#pragma warning disable CA1822 // Mark members as static
        public void StartTimer(Action onTickAction, int repeatInterval = 0)
#pragma warning restore CA1822 // Mark members as static
        {

        }
#pragma warning disable CA1822 // Mark members as static
        public void DestroyTimer()
#pragma warning restore CA1822 // Mark members as static
        {

        }
    }
}

/*
 * Wraps Android's CountDownTimer and re-raises its OnTick and OnFinish callbacks as the C# events
 * Tick and Finish. When nothing is subscribed, a callback does nothing.
 */
using System;
using Android.OS;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class DroidCountDown : CountDownTimer
    {
        public event TickEvent Tick;
        public event FinishEvent Finish;

        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java instance.
        /// </summary>
        public DroidCountDown(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Both values are in milliseconds: total run time and gap between ticks.
        /// </summary>
        public DroidCountDown(long millisInFuture, long countDownInterval) : base(millisInFuture, countDownInterval)
        {
        }

        public override void OnFinish()
        {
            if (Finish != null)
            {
                Finish();
            }
        }

        public override void OnTick(long millisUntilFinished)
        {
            if (Tick != null)
            {
                Tick(millisUntilFinished);
            }
        }
    }
}

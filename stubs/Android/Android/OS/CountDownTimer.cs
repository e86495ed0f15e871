// Stand-in for Android.OS.CountDownTimer: ticks and finishes on the UI thread, timed by this machine's clock.
using Android.Runtime;
using AndroidHost;

namespace Android.OS
{
    public abstract class CountDownTimer : Java.Lang.Object
    {
        private readonly long _millisInFuture;
        private readonly long _countDownInterval;
        private Timer _timer;
        private DateTime _end;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            _millisInFuture = millisInFuture;
            _countDownInterval = countDownInterval;
        }

        protected CountDownTimer(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract void OnFinish();

        public abstract void OnTick(long millisUntilFinished);

        public CountDownTimer Start()
        {
            Cancel();
            _end = DateTime.UtcNow.AddMilliseconds(_millisInFuture);
            Timer timer = null;
            timer = new Timer(_ => UiLoop.Instance.Post(Tick));
            _timer = timer;
            UiLoop.Instance.RunOrPost(Tick);
            return this;

            void Tick()
            {
                if (_timer != timer)
                {
                    return;
                }

                var left = (long)(_end - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0)
                {
                    Cancel();
                    OnFinish();
                    return;
                }

                OnTick(left);
                // The next tick waits a full interval after OnTick returns, where Android
                // subtracts OnTick's own duration.
                timer.Change(Math.Min(left, Math.Max(1, _countDownInterval)), Timeout.Infinite);
            }
        }

        public void Cancel()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}

// Stand-in for Android's main looper: one queue of UI work, run on the thread that drives the device.
using System.Diagnostics;

namespace AndroidHost
{
    /// <summary>
    /// Android's main looper runs until it is quit. This queue runs only while Pump is called, and
    /// it stops once no work has arrived for the quiet period or once maxWait has passed.
    /// </summary>
    internal sealed class UiLoop : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback Callback, object State)> _queue = new Queue<(SendOrPostCallback, object)>();
        private readonly object _gate = new object();
        private int _operations;
        private Thread _thread;

        public static UiLoop Instance { get; } = new UiLoop();

        /// <summary>
        /// IsCurrent is true only on the thread that is in Pump and only while Pump runs, unlike a
        /// fixed main thread.
        /// </summary>
        public bool IsCurrent => _thread == Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_gate)
            {
                _queue.Enqueue((d, state));
                Monitor.PulseAll(_gate);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            Post(s =>
            {
                try
                {
                    d(s);
                }
                finally
                {
                    done.Set();
                }
            }, state);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        public void Post(Action action) => Post(_ => action(), null);

        public void RunOrPost(Action action)
        {
            if (IsCurrent)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        public void Clear()
        {
            lock (_gate)
            {
                _queue.Clear();
            }
        }

        // Runs the queued work (and what it queues) until none has arrived for `quiet`, or for `busyQuiet`
        // while async void methods of the app are still pending, or until `maxWait` has passed.
        public void Pump(TimeSpan maxWait, TimeSpan quiet, TimeSpan busyQuiet)
        {
            if (IsCurrent)
            {
                while (TryDequeue(out var nested))
                {
                    nested.Callback(nested.State);
                }

                return;
            }

            lock (_gate)
            {
                if (_thread != null)
                {
                    throw new InvalidOperationException("The device is already being driven from another thread.");
                }

                _thread = Thread.CurrentThread;
            }

            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                var total = Stopwatch.StartNew();
                var sinceWork = Stopwatch.StartNew();
                while (total.Elapsed < maxWait)
                {
                    (SendOrPostCallback Callback, object State) item;
                    lock (_gate)
                    {
                        if (_queue.Count == 0)
                        {
                            var needed = Volatile.Read(ref _operations) > 0 ? busyQuiet : quiet;
                            var wait = needed - sinceWork.Elapsed;
                            var left = maxWait - total.Elapsed;
                            if (left < wait)
                            {
                                wait = left;
                            }

                            if (wait <= TimeSpan.Zero)
                            {
                                return;
                            }

                            Monitor.Wait(_gate, wait);
                            continue;
                        }

                        item = _queue.Dequeue();
                    }

                    item.Callback(item.State);
                    sinceWork.Restart();
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
                lock (_gate)
                {
                    _thread = null;
                }
            }
        }

        private bool TryDequeue(out (SendOrPostCallback Callback, object State) item)
        {
            lock (_gate)
            {
                return _queue.TryDequeue(out item);
            }
        }
    }
}

// Stand-in for Android.OS.Looper and Handler: the app's main loop, a single-threaded queue that a
// run or a test pumps.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// The main thread's message queue. Work posted from any thread runs, in order, on the thread
    /// that pumps the loop with <see cref="RunUntil"/>; while it pumps, async continuations come back
    /// to the loop through its SynchronizationContext.
    /// </summary>
    public sealed class Looper
    {
        private readonly object _lock = new object();
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly List<KeyValuePair<DateTime, Action>> _delayed = new List<KeyValuePair<DateTime, Action>>();
        private readonly LoopContext _context;
        private Thread _thread;
        private bool _busy;

        private Looper()
        {
            _context = new LoopContext(this);
        }

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>
        /// True on the thread that is pumping the loop.
        /// </summary>
        public bool IsCurrentThread
        {
            get { return _thread == Thread.CurrentThread; }
        }

        /// <summary>
        /// Raised on the loop each time it runs dry after doing some work (the screen's frame).
        /// </summary>
        internal event Action Idle;

        public void Post(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_lock);
            }
        }

        internal void PostDelayed(Action action, TimeSpan delay)
        {
            lock (_lock)
            {
                _delayed.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow + delay, action));
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Pumps the loop on the calling thread until <paramref name="done"/> holds (true) or the
        /// timeout passes (false). An exception thrown by posted work ends the pump, as it ends an app.
        /// </summary>
        public bool RunUntil(Func<bool> done, TimeSpan timeout)
        {
            Thread owner = _thread;
            if (owner != null && owner != Thread.CurrentThread)
            {
                throw new InvalidOperationException("Another thread is pumping the main loop.");
            }
            SynchronizationContext previous = SynchronizationContext.Current;
            DateTime end = DateTime.UtcNow + timeout;
            _thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_context);
            try
            {
                while (!done())
                {
                    Action next = Take(end);
                    if (next != null)
                    {
                        _busy = true;
                        next();
                    }
                    else if (_busy)
                    {
                        _busy = false;
                        Idle?.Invoke();
                    }
                    else if (DateTime.UtcNow >= end)
                    {
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                _thread = owner;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// The next piece of work: queued work first, then the earliest due delayed work. With
        /// nothing to do and the loop idle, waits for work until the next due time, the end or
        /// the next 50 ms tick.
        /// </summary>
        private Action Take(DateTime end)
        {
            lock (_lock)
            {
                if (_queue.Count > 0)
                {
                    return _queue.Dequeue();
                }
                DateTime now = DateTime.UtcNow;
                int first = -1;
                for (int i = 0; i < _delayed.Count; i++)
                {
                    if (first < 0 || _delayed[i].Key < _delayed[first].Key)
                    {
                        first = i;
                    }
                }
                if (first >= 0 && _delayed[first].Key <= now)
                {
                    Action due = _delayed[first].Value;
                    _delayed.RemoveAt(first);
                    return due;
                }
                if (!_busy)
                {
                    DateTime wake = first >= 0 && _delayed[first].Key < end ? _delayed[first].Key : end;
                    if (wake > now)
                    {
                        // Wakes at least every 50 ms, so a caller's condition that depends on time
                        // or on other threads is looked at again.
                        Monitor.Wait(_lock, TimeSpan.FromMilliseconds(Math.Min((wake - now).TotalMilliseconds, 50)));
                    }
                }
                return null;
            }
        }

        private sealed class LoopContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LoopContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _looper.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    _looper.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }

    /// <summary>
    /// Posts work to a looper.
    /// </summary>
    public class Handler
    {
        private readonly Looper _looper;

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public bool Post(Action action)
        {
            _looper.Post(action);
            return true;
        }
    }
}

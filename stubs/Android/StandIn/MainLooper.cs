// Stand-in for Android's main (UI) thread loop: work posted here runs on the device's one UI thread.
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Threading;

namespace StandIn
{
    public static class MainLooper
    {
        static readonly object _lock = new object();
        static readonly Queue<Action> _queue = new Queue<Action>();
        static Thread _thread;
        static bool _running;
        static LooperContext _context = new LooperContext();
        static int _requests;
        static long _ticks;
        static DateTime _requestStopped = DateTime.MinValue;
        static HttpRequestCounter _counter;

        /// <summary>How many alerts are open, waiting for the user; set by the Forms platform.</summary>
        public static Func<int> AlertsOpen { get; set; } = () => 0;

        public static bool IsMainThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// A newly started app: async handlers that earlier apps left waiting (for an alert no one
        /// answers any more) no longer keep the device busy.
        /// </summary>
        public static void Restart()
        {
            _context = new LooperContext();
            if (IsMainThread)
            {
                SynchronizationContext.SetSynchronizationContext(_context);
            }
        }

        /// <summary>Queues work for the UI thread.</summary>
        public static void Post(Action action)
        {
            lock (_lock)
            {
                if (_thread == null)
                {
                    _counter = new HttpRequestCounter();
                    _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                    _thread.Start();
                }
                _queue.Enqueue(action);
                _ticks++;
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Waits until the app is idle: no queued or running work, no HTTP request in flight and no
        /// async handler (async void) still running, except those awaiting an open alert.
        /// </summary>
        public static bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end)
            {
                long ticks;
                lock (_lock)
                {
                    ticks = _ticks;
                }
                if (IsQuiet())
                {
                    Thread.Sleep(20);
                    lock (_lock)
                    {
                        if (ticks == _ticks && IsQuiet())
                        {
                            return true;
                        }
                    }
                }
                lock (_lock)
                {
                    Monitor.Wait(_lock, 10);
                }
            }
            return false;
        }

        static bool IsQuiet()
        {
            lock (_lock)
            {
                // A finished request's continuation is posted a moment after its end.
                if (_queue.Count > 0 || Volatile.Read(ref _requests) > 0 || DateTime.UtcNow - _requestStopped < TimeSpan.FromMilliseconds(200))
                {
                    return false;
                }
                // Each open alert may hold one async handler that awaits the user's answer.
                return !_running && Volatile.Read(ref _context.Operations) <= AlertsOpen();
            }
        }

        static void Loop()
        {
            while (true)
            {
                Action action;
                lock (_lock)
                {
                    while (_queue.Count == 0)
                    {
                        Monitor.Wait(_lock);
                    }
                    action = _queue.Dequeue();
                    _running = true;
                    _requestStopped = DateTime.MinValue;
                }
                try
                {
                    SynchronizationContext.SetSynchronizationContext(_context);
                    action();
                }
                catch (Exception ex)
                {
                    // On a phone an exception nothing catches ends the app; the device shows it.
                    Phone.AddEvent("app crashed: " + ex);
                }
                lock (_lock)
                {
                    _running = false;
                    _ticks++;
                    Monitor.PulseAll(_lock);
                }
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            public int Operations;

            public override void Post(SendOrPostCallback d, object state) => MainLooper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    MainLooper.Post(() =>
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

            // async void handlers report their start and end here.
            public override void OperationStarted() => Interlocked.Increment(ref Operations);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref Operations);
                lock (_lock)
                {
                    _ticks++;
                    Monitor.PulseAll(_lock);
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Counts the app's HTTP requests in flight (the runtime's System.Net.Http events).</summary>
        sealed class HttpRequestCounter : EventListener
        {
            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Net.Http")
                {
                    EnableEvents(source, EventLevel.Informational);
                }
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                if (e.EventName == "RequestStart")
                {
                    Interlocked.Increment(ref _requests);
                }
                else if (e.EventName == "RequestStop")
                {
                    Interlocked.Decrement(ref _requests);
                    lock (_lock)
                    {
                        _ticks++;
                        _requestStopped = DateTime.UtcNow;
                    }
                }
            }
        }
    }
}

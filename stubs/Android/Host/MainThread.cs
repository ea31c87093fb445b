// Stands in for Android's main (UI) thread and its message queue: one thread runs every posted action in order.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.Host
{
    /// <summary>
    /// The one UI thread. Lifecycle calls, view events, Handler.Post, RunOnUiThread and the
    /// continuations of async code started on it all run here, one after the other.
    /// </summary>
    public static class MainThread
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly Thread Thread;
        private static int _busy;
        private static long _lastActivity;

        static MainThread()
        {
            Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        /// <summary>The first exception that escaped an action on the UI thread: on a phone the app dies of it.</summary>
        public static Exception Crash { get; private set; }

        /// <summary>Raised on the UI thread when an action throws.</summary>
        public static event Action<Exception> Crashed;

        public static bool IsCurrent => Thread.CurrentThread == Thread;

        /// <summary>Queues an action to run on the UI thread.</summary>
        public static void Post(Action action)
        {
            Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
            Queue.Add(action);
        }

        /// <summary>Queues an action to run after delayMs milliseconds.</summary>
        public static void PostDelayed(Action action, long delayMs)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                timer.Dispose();
                Post(action);
            }, null, delayMs, Timeout.Infinite);
        }

        /// <summary>Runs the function on the UI thread and waits for its result.</summary>
        public static T Invoke<T>(Func<T> function)
        {
            if (IsCurrent)
                return function();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
            return result;
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            Invoke<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Waits until the queue has been empty and the thread idle for settleMs, or until timeoutMs
        /// has passed. Returns false on time-out.
        /// </summary>
        public static bool WaitIdle(int settleMs = 50, int timeoutMs = 10000)
        {
            var end = Environment.TickCount64 + timeoutMs;
            while (Environment.TickCount64 < end)
            {
                if (Queue.Count == 0 && Volatile.Read(ref _busy) == 0
                    && Environment.TickCount64 - Interlocked.Read(ref _lastActivity) >= settleMs)
                    return true;
                Thread.Sleep(5);
            }
            return false;
        }

        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref _busy, 1);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    if (Crash == null)
                        Crash = e;
                    Crashed?.Invoke(e);
                }
                finally
                {
                    Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
                    Volatile.Write(ref _busy, 0);
                }
            }
        }

        /// <summary>Sends await continuations of UI-thread code back to the UI thread.</summary>
        private sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

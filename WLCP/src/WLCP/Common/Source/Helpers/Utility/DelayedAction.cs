/*
 * Keeps one pending CancellationTokenSource under a lock. Each Start cancels the previous one and
 * waits on Task.Delay with a new token, and Cancel cancels the pending one. The continuation runs
 * even after the delay is cancelled, so it checks its own token under the lock first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WLCP.Common.Source.Helpers.Utility
{
    /// <summary>
    /// IDelayedAction on Task.Delay; the action runs on a thread-pool thread.
    /// </summary>
    public class DelayedAction : IDelayedAction
    {
        private readonly object _lock = new object();
        private CancellationTokenSource _pending;

        public void Start(Action action, int delayMilliseconds)
        {
            CancellationTokenSource cts;
            lock (_lock)
            {
                _pending?.Cancel();
                cts = _pending = new CancellationTokenSource();
            }

            Task.Delay(delayMilliseconds, cts.Token).ContinueWith(t =>
            {
                lock (_lock)
                {
                    // The check uses the captured cts, not _pending, so a Start that was replaced
                    // skips its action.
                    if (cts.IsCancellationRequested)
                    {
                        return;
                    }

                    // Only the Start that wins clears _pending, so a later Cancel has nothing left
                    // to cancel.
                    _pending = null;
                }

                // The action runs outside the lock, so a long action does not hold up Start or
                // Cancel.
                action();
            }, TaskScheduler.Default);
        }

        public void Cancel()
        {
            lock (_lock)
            {
                _pending?.Cancel();
                _pending = null;
            }
        }
    }
}

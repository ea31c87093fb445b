using System;

namespace WLCP.Core.Timers
{
    /// <summary>
    /// Runs an action on the UI thread.
    /// </summary>
    public interface IUiThreadInvoker
    {
        void InvokeOnUiThread(Action action);
    }
}

using System;
using WLCP.Core.Timers;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android UiThreadInvoker: runs the action at once on the calling thread.
    /// </summary>
    public class FakeUiThreadInvoker : IUiThreadInvoker
    {
        public void InvokeOnUiThread(Action action) => action();
    }
}

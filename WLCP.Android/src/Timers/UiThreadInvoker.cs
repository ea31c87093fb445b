/*
 * Runs actions on the UI thread by posting them to a Handler on the main looper, created once in
 * the constructor.
 */
using Android.OS;
using System;
using WLCP.Core.Timers;

namespace WLCP.Android.Timers
{
    public class UiThreadInvoker : IUiThreadInvoker
    {
        private readonly Handler _uiHandler;

        public UiThreadInvoker()
        {
            try
            {
                // If this throws NullReferenceException, construction still completes and the
                // handler stays null.
                _uiHandler = new Handler(Looper.MainLooper);
            }
            catch (NullReferenceException)
            {
                // Ignored
            }
        }

        public void InvokeOnUiThread(Action action)
        {
            // Post queues the action and returns without waiting for it to run.
            _uiHandler.Post(action);
        }
    }
}

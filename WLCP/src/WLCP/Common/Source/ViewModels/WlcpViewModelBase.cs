using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Base of the app's view models: busy flag, title, the screen's resume/pause, and the
    /// connected drive for view models built with an IDeviceConnection.
    /// </summary>
    public abstract class WlcpViewModelBase : ViewModelBase
    {
        private readonly IDeviceConnection _deviceConnection;
        private CancellationTokenSource _cancellation = new CancellationTokenSource();
        private bool _isThinking;
        private string _title;

        protected WlcpViewModelBase()
        {
        }

        protected WlcpViewModelBase(IDeviceConnection deviceConnection)
        {
            _deviceConnection = deviceConnection;
        }

        /// <summary>
        /// True while the view model waits for the drive; screens show their loading bar.
        /// </summary>
        public bool IsThinking
        {
            get => _isThinking;
            protected set => Set(ref _isThinking, value);
        }

        public string Title
        {
            get => _title;
            protected set => Set(ref _title, value);
        }

        /// <summary>
        /// The connected drive, or null.
        /// </summary>
        protected IDevice Device => _deviceConnection?.ConnectedDevice;

        /// <summary>
        /// Token of the current visit of the screen: cancelled by CancelPendingWork (pause).
        /// </summary>
        protected CancellationToken CancellationToken => _cancellation.Token;

        /// <summary>
        /// Called when the screen shows.
        /// </summary>
        public virtual Task ResumeAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when the screen hides.
        /// </summary>
        public virtual Task PauseAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Cancels the work of the current visit and starts a fresh token.
        /// </summary>
        protected void CancelPendingWork()
        {
            var old = _cancellation;
            _cancellation = new CancellationTokenSource();
            old.Cancel();
            old.Dispose();
        }

        /// <summary>
        /// Runs the work with IsThinking set.
        /// </summary>
        protected async Task RunThinkingAsync(Func<Task> work)
        {
            IsThinking = true;
            try
            {
                await work();
            }
            finally
            {
                IsThinking = false;
            }
        }
    }
}

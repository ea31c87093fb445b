/*
 * Lets the user set the motor's speed reference on the connected drive and shows the actual speed,
 * direction and running state. ResumeAsync loads the limits, unit, current reference and actual
 * values, then starts a timer whose callback, Poll, reads the actual values again every PollPeriod
 * ms. PauseAsync disposes that timer and cancels pending work. Each change of SpeedReference
 * starts IDelayedAction with WriteSpeedReference and WriteDelay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Utility;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;
using WLCP.Core.Timers;
using ITimer = WLCP.Core.Timers.ITimer;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Hand-on screen: the motor's speed reference, set by the user and written to the drive once
    /// it stops changing, and the actual speed and direction, polled while the screen shows.
    /// </summary>
    public class MotorSpeedViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// Quiet time before a changed reference is written, in milliseconds.
        /// </summary>
        public const int WriteDelay = 300;

        /// <summary>
        /// Poll period of the actual speed, in milliseconds.
        /// </summary>
        public const int PollPeriod = 1000;

        private readonly ITimerFactory _timerFactory;
        private readonly IUiThreadInvoker _uiThreadInvoker;
        private readonly IDelayedAction _delayedAction;
        private readonly ILogger _logger;
        private ITimer _pollTimer;
        /// <summary>
        /// 0 when no poll read is running and 1 while one is. It is switched with Interlocked so
        /// that overlapping timer callbacks skip the read instead of stacking reads.
        /// </summary>
        private int _polling;
        private double _minSpeedReference;
        private double _maxSpeedReference;
        private double _speedReference;
        private double _actualSpeed;
        private string _unit;
        private MotorDirection _direction;
        private bool _isRunning;

        public MotorSpeedViewModel(IDeviceConnection deviceConnection, ITimerFactory timerFactory, IUiThreadInvoker uiThreadInvoker,
            IDelayedAction delayedAction, ILogger logger) : base(deviceConnection)
        {
            _timerFactory = timerFactory;
            _uiThreadInvoker = uiThreadInvoker;
            _delayedAction = delayedAction;
            _logger = logger;
            Title = AppResources.MotorSpeed_Title;
        }

        public string SpeedReferenceTitle => AppResources.MotorSpeed_SpeedReferenceTitle;

        public string ActualSpeedTitle => AppResources.MotorSpeed_ActualSpeedTitle;

        public double MinSpeedReference
        {
            get => _minSpeedReference;
            private set => Set(ref _minSpeedReference, value);
        }

        public double MaxSpeedReference
        {
            get => _maxSpeedReference;
            private set => Set(ref _maxSpeedReference, value);
        }

        /// <summary>
        /// The speed reference; a new value is written to the drive WriteDelay ms after the last
        /// change.
        /// </summary>
        public double SpeedReference
        {
            get => _speedReference;
            set
            {
                // Set reports whether the value changed, so assigning the same value schedules no
                // write.
                if (Set(ref _speedReference, value))
                {
                    _delayedAction.Start(WriteSpeedReference, WriteDelay);
                }
            }
        }

        public double ActualSpeed
        {
            get => _actualSpeed;
            private set => Set(ref _actualSpeed, value);
        }

        public string Unit
        {
            get => _unit;
            private set => Set(ref _unit, value);
        }

        public MotorDirection Direction
        {
            get => _direction;
            private set => Set(ref _direction, value);
        }

        /// <summary>
        /// True while the motor runs.
        /// </summary>
        public bool IsRunning
        {
            get => _isRunning;
            private set => Set(ref _isRunning, value);
        }

        public override async Task ResumeAsync()
        {
            // Pending work is cancelled before the token for this load is read.
            CancelPendingWork();
            var token = CancellationToken;
            try
            {
                await RunThinkingAsync(async () =>
                {
                    var settings = await Device.GetMotorSpeedSettingsAsync(false, false, token);
                    MinSpeedReference = settings.MinSpeedReference;
                    MaxSpeedReference = settings.MaxSpeedReference;
                    Unit = settings.Unit;
                    // Assigns the field through Set rather than through the property, so loading
                    // the drive's value does not schedule a write back.
                    Set(nameof(SpeedReference), ref _speedReference, settings.SpeedReference);
                    ShowActual(settings);
                });
            }
            catch (OperationCanceledException)
            {
                // The screen was left while the settings loaded: no polling then.
                return;
            }

            // Any timer from an earlier resume is disposed first, so only one timer polls. The
            // timer is created only after a successful load; errors other than cancellation
            // propagate out of the method before this line.
            _pollTimer?.Dispose();
            _pollTimer = _timerFactory.Create();
            _pollTimer.Callback = Poll;
            _pollTimer.Start(PollPeriod);
        }

        public override Task PauseAsync()
        {
            _pollTimer?.Dispose();
            // Set to null so that a second pause does not dispose the same timer again.
            _pollTimer = null;
            CancelPendingWork();
            return Task.CompletedTask;
        }

        private async void Poll(object state)
        {
            // If a read takes 1500 ms and a callback arrives 1000 ms in, that callback returns
            // here; the next callback after the read ends runs normally.
            if (Interlocked.Exchange(ref _polling, 1) == 1)
            {
                return;
            }

            try
            {
                var device = Device;
                // Without a device the poll ends here, and finally still clears the flag.
                if (device == null)
                {
                    return;
                }

                var settings = await device.GetMotorSpeedSettingsAsync(true, false, CancellationToken);
                // The reply's values are applied to the properties through the UI thread invoker.
                _uiThreadInvoker.InvokeOnUiThread(() => ShowActual(settings));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger?.Warning("Reading the motor speed failed", e);
            }
            finally
            {
                // Cleared on every exit so the next callback can read again.
                Interlocked.Exchange(ref _polling, 0);
            }
        }

        private void ShowActual(IMotorSpeedSettings settings)
        {
            ActualSpeed = settings.ActualSpeed;
            Direction = settings.MotorDirection;
            // Any control state other than Running shows as not running.
            IsRunning = settings.ControlState == ControlState.Running;
        }

        private async void WriteSpeedReference()
        {
            try
            {
                // Sends the field's value at the moment of writing, so the latest value is
                // written. Failures are only logged.
                await Device.SetMotorSpeedReferenceAsync(_speedReference, CancellationToken);
            }
            catch (Exception e)
            {
                _logger?.Warning("Writing the speed reference failed", e);
            }
        }
    }
}

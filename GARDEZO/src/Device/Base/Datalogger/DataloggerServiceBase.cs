using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Status;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Platform.Timers;
using System;

namespace GARDEZO.Device.Base.Datalogger
{
    /// <summary>
    /// Abstract class for handling communication with a datalogger port.
    /// Provides powerfull abstractions for configure, download, delete loggings, etc.
    /// 
    /// Responssible for managing the cyclic status polling to provide keep alive status and general 
    /// datalogger status to outside of the device.
    /// </summary>
    public abstract class DataloggerServiceBase : IDataloggerService
    {
        /// <summary>
        /// Define the tick time for the cyclic status polling
        /// </summary>
        protected const int TickMs = 100;

        /// <summary>
        /// Timer for implementing the cyclic status polling
        /// </summary>
        private readonly ITimer _keepAliveStatusTimer;
        
        /// <summary>
        /// Logger to write to the log
        /// </summary>
        protected readonly ILogger _logger;

        /// <summary>
        /// Indicator for knowing if currently polling
        /// </summary>
        private bool _keepAlive;

        #region abstract

        /// <summary>
        /// Shows if the communication interface is connected
        /// </summary>
        public abstract bool IsConnected { get; }

        /// <summary>
        /// Called in a cyclic interval to poll the current state of the datalogger
        /// </summary>
        /// <param name="obj"></param>
        protected abstract void TimedEvent(object obj);

        /// <summary>
        /// Provides the information about started service
        /// </summary>
        public abstract bool StartDatalogger();

        /// <summary>
        /// Provides the information about stopped service
        /// </summary>
        public abstract bool StopDatalogger();

        /// <summary>
        /// Forces a trigger
        /// </summary>
        public abstract bool ForceTrig();

        /// <summary>
        /// Downloads the current settings of the datalogger
        /// </summary>
        /// <param name="settings">Out variable for the datalogger sttings</param>
        /// <returns>Provides the information about success</returns>
        public abstract bool GetDataloggerSettings(out IDataloggerSettings settings);

        /// <summary>
        /// Set the settings to the datalogger
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public abstract bool SetDataloggerSettings(IDataloggerSettings settings);

        /// <summary>
        /// Downloads the last triggered logging with metadata from the datalogger
        /// </summary>
        /// <param name="logdata">Out variable for the log data</param>
        /// <returns>Provides the information about success</returns>
        public abstract bool GetNewestDataloggerLogData(out IDataloggerLoggedData logdata);

        /// <summary>
        /// Downloads a triggered logging with metadata from the datalogger
        /// </summary>
        /// <param name="logdata">Out variable for the log data</param>
        /// <param name="fromFlash">Provides the informatin if the Logging has to be downloaded from ram or flash</param>
        /// <param name="history">Provides the number of logging history</param>
        /// <returns>Provides the information about success</returns>
        public abstract bool GetDataloggerLogData(out IDataloggerLoggedData logdata, bool fromFlash = true, int history = 0);

        /// <summary>
        /// Returns the current signal values of the datalogger
        /// </summary>
        /// <param name="statusAndValues">Values and status</param>
        public abstract bool GetCurrentSignalvalues(out IDataloggerSignalValues statusAndValues);

        /// <summary>
        /// Restores the datalogger settings to the factory defaults
        /// </summary>
        /// <returns></returns>
        public abstract bool RestoreFactoryDefaults();

        /// <summary>
        /// Resets the datalogger settings
        /// </summary>
        /// <returns></returns>
        public abstract bool ResetSettings();

        /// <summary>
        /// Defines the polling cycle in milliseconds
        /// </summary>
        public virtual short StatusPollInterval { get; set; } = 1000;

        #endregion

        /// <summary>
        /// Constructor for the service
        /// </summary>
        /// <param name="keepAliveStatusTimer">Timer for implementing the cyclic status polling</param>
        /// <param name="logger">Logger to write to the log</param>
        protected DataloggerServiceBase(ITimer keepAliveStatusTimer, ILogger logger)
        {
            // The timer is required; a null timer throws here, so the null check in Dispose never
            // helps for instances built through this constructor.
            _keepAliveStatusTimer = keepAliveStatusTimer;
            // The callback is wired before any polling can start, so the first KeepAlive = true
            // already reaches TimedEvent.
            _keepAliveStatusTimer.Callback = TimedEvent;
            _logger = logger;
        }

        #region implementation

        /// <summary>
        /// Only the timer is released here; derived services that own a port or stream must
        /// override this and call the base.
        /// </summary>
        public virtual void Dispose()
        {
            _keepAliveStatusTimer?.Dispose();
        }


        /// <summary>
        /// Indicator that the datalogger status changed
        /// </summary>
        public event DataloggerStatusEvent DataloggerStatus;

        /// <summary>
        /// Creates the event and sends it
        /// </summary>
        /// <param name="statusAndValues">Current complete state</param>
        /// <param name="dataloggerType">Type of the device who sent the status</param>
        protected virtual void SignalDataloggerStatus(IDataloggerSignalValues statusAndValues, DataloggerType dataloggerType)
        {
            // Invoked on whatever thread raised the status, which for polling is the timer
            // callback, so handlers must not assume the caller's thread.
            DataloggerStatus?.Invoke(statusAndValues, dataloggerType);
        }

        /// <summary>
        /// Defines the polling state
        /// </summary>
        public bool KeepAlive
        {
            get
            {
                return _keepAlive;
            }
            // Setting true starts the timer with no first delay and a period of TickMs (100 ms);
            // setting false only clears the flag and does not stop the timer, so TimedEvent is
            // expected to check KeepAlive.
            set
            {
                _keepAlive = value;
                if (_keepAlive)
                {
                    // Each set to true restarts the timer, so repeated assignments don't queue
                    // extra ticks.
                    _keepAliveStatusTimer.Start(TickMs, 0);
                }
            }
        }
    }
    #endregion
}

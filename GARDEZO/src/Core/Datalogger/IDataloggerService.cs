using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Status;
using System;

namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Service allowing access datalogger functionality.
    /// </summary>
    public interface IDataloggerService : IDisposable
    {
        /// <summary>
        /// Gets or sets if polling of datalogger-state  is on. 
        /// </summary>
        /// <remarks>If polling is on, the status is updated through the event DataloggerStatus</remarks>
        bool KeepAlive { get; set; }

        /// <summary>
        /// Gets or sets the time of polling interval in ms.
        /// </summary>
        short StatusPollInterval { get; set; }

        /// <summary>
        /// Gets the value if connection to device is enabled.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Status update event.
        /// </summary>
        event DataloggerStatusEvent DataloggerStatus;

        /// <summary>
        /// Method for force trigging of the Datalogger.
        /// </summary>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool ForceTrig();

        /// <summary>
        /// Method for requesting all datalogger settings.
        /// </summary>
        /// <param name="settings">Datalogger settings.</param>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool GetDataloggerSettings(out IDataloggerSettings settings);

        /// <summary>
        /// Method for requesting newest datalogger log data from device memory.
        /// </summary>
        /// <param name="logdata">Datalogger log data for all configured datalogger values and signals.</param>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool GetNewestDataloggerLogData(out IDataloggerLoggedData logdata);

        /// <summary>
        /// Method for requesting datalogger log data from flash memory.
        /// </summary>
        /// <param name="logdata">Datalogger log data for all configured datalogger values and signals.</param>
        /// <param name="fromFlash">Flash fromFlash or from RAM memory.</param>
        /// <param name="history">Older datalogger log data as defined in history.</param>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool GetDataloggerLogData(out IDataloggerLoggedData logdata, bool fromFlash = true, int history = 0);

        /// <summary>
        /// Method for requesting current datalogger values of all signals configured.
        /// </summary>
        /// <param name="statusAndValues">Datalogger values of all signals configured.</param>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool GetCurrentSignalvalues(out IDataloggerSignalValues statusAndValues);

        /// <summary>
        /// Method for restoring factory defaults.
        /// </summary>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool RestoreFactoryDefaults();

        /// <summary>
        /// Method for reseting datalogger settings.
        /// </summary>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool ResetSettings();

        /// <summary>
        /// Method for setting all datalogger settings.
        /// </summary>
        /// <param name="settings">Datalogger settings.</param>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool SetDataloggerSettings(IDataloggerSettings settings);

        /// <summary>
        /// Method for starting the datalogger.
        /// </summary>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool StartDatalogger();

        /// <summary>
        /// Method for stopping the datalogger.
        /// </summary>
        /// <returns>true, if operation was successful, flase otherwise.</returns>
        bool StopDatalogger();
    }
}

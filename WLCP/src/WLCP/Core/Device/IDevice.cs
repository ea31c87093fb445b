/*
 * Declares what the app's screens use to work with one drive connection. Events push changes to
 * them: disconnection, parameter and status updates, new alerts, serial number and state. Async
 * methods fetch data on demand. Menus are walked from GetMenuAsync down through GetChildrenAsync,
 * GetParametersAsync or GetMenuContentsAsync, each of which takes a parent group. Values can be
 * read as plain strings or as full IDeviceParameterValue objects. Most queries take a
 * CancellationToken, but writes such as SetModeAsync, ResetAsync and SetParameterValueAsync take
 * none, so a token cannot cancel them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Core.Device.Backup;

namespace WLCP.Core.Device
{
    /// <summary>
    /// A connected drive as the app sees it: status, menus and parameters, alarms, setups and
    /// backups, motor speed, wizard and versions.
    /// </summary>
    public interface IDevice : IDisposable
    {
        event EventHandler DriveDisconnected;

        event EventHandler ParameterChanged;

        event EventHandler<IList<IDeviceAlarm>> NewAlertDiscovered;

        event EventHandler<string> SerialNumberChanged;

        /// <summary>
        /// Uses the DeviceStateEventHandler delegate rather than EventHandler&lt;T&gt;, so handlers
        /// receive a DeviceStateEventArgs.
        /// </summary>
        event DeviceStateEventHandler DeviceStateChanged;

        event EventHandler<IList<IDeviceParameter>> StatusParametersChanged;

        /// <summary>
        /// Carries the values as strings; StatusParametersChanged carries the IDeviceParameter list
        /// itself.
        /// </summary>
        event EventHandler<IList<string>> StatusParameterValuesChanged;

        byte DeviceId { get; set; }

        DeviceStatus Status { get; }

        string SerialNumber { get; }

        string StatusMessage { get; }

        string ActiveSetup { get; }

        string EditSetup { get; }

        MotorDirection MotorRotationDirection { get; }

        IList<IDeviceParameter> StatusParameters { get; }

        IList<string> StatusParameterValues { get; }

        bool HasActiveAlarm { get; }

        bool HasActiveWarning { get; }

        /// <summary>
        /// Keys are bytes, the same type as DeviceId.
        /// </summary>
        Task<IDictionary<byte, string>> GetDevicesAsync(CancellationToken token);

        Task<DeviceMode> GetDeviceModeAsync(CancellationToken token);

        Task<DeviceMode> GetDeviceModeLabelAsync(CancellationToken token);

        Task<bool> SetModeAsync(DeviceMode mode);

        Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token);

        Task ResetAsync();

        Task BlinkLedsAsync();

        Task CloseConnectionAsync();

        /// <summary>
        /// Takes the device to release as an argument, separate from the parameterless Dispose
        /// inherited from IDisposable.
        /// </summary>
        Task DisposeDevice(IDevice device);

        Task<bool> IsMotorSpinningAsync();

        Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token);

        Task<IList<IDeviceParameterGroup>> GetChildrenAsync(IDeviceParameterGroup parent, CancellationToken token);

        Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token);

        Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token);

        Task<IList<string>> GetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token);

        /// <summary>
        /// Returns IDeviceParameterValue objects instead of strings, so callers get the binary,
        /// date, time, option and array forms too.
        /// </summary>
        Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token);

        Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token);

        /// <summary>
        /// Every value form defaults to null, so a call passes only the forms it has; the result
        /// comes back as an int.
        /// </summary>
        Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null);

        Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token);

        IList<IDeviceParameter> GetStatusParameters();

        string GetStatusMessage();

        Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token);

        Task<long> StartListeningForValuesAsync(IDeviceParameter parameter, TimeValuePairsUpdate updateListener);

        /// <summary>
        /// Takes the listener delegate rather than the long that StartListeningForValuesAsync
        /// returned, so a caller must keep the delegate it started with.
        /// </summary>
        Task StopListeningForValuesAsync(TimeValuePairsUpdate updateListener);

        Task<bool> ArePasswordsEqualAsync(CancellationToken token);

        Task<bool> ChangeInitialPasswordAsync(string newPassword, CancellationToken token);

        Task<bool> SetMenuPasswordAsync(string password);

        Task<string> GetActiveSetupAsync(CancellationToken token);

        Task<string> GetEditSetupAsync(CancellationToken token);

        Task<string> GetDriveSerialAsync(CancellationToken token);

        Task<IList<MetaData>> CreateBackupMetadataAsync(string name);

        Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token);

        /// <summary>
        /// Takes the backup plus a source and a target setup, and returns a list of
        /// ParameterReference.
        /// </summary>
        Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token);

        Task<bool> IsLcpRestoreSupported();

        Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token);

        Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token);

        Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token);

        Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token);

        Task<IMotorSpeedSettings> GetMotorSpeedSettingsAsync(bool getOnlySpeed, bool getOnlyDirection, CancellationToken token);

        Task SetMotorSpeedReferenceAsync(double reference, CancellationToken token);

        Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token);

        Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token);

        Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token);

        Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0);

        Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token);

        /// <summary>
        /// parameterIndex defaults to 1, arrayIndex to 0 and isArrayParameter to false, so a plain
        /// call changes parameter 1 as a non-array value.
        /// </summary>
        Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false);

        Task<string> GetDriveFirmwareVersionAsync(CancellationToken token);

        Task<string> GetLCPFirmwareVersionAsync(CancellationToken token);

        Task<string> GetDeviceFCType(CancellationToken token);

        Task<bool> IsDriveVersionIncompatible(CancellationToken token);

        Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token);

        Task<Version> GetLatestDriveVersionAsync(CancellationToken token);

        /// <summary>
        /// Synchronous, unlike GetLatestDriveVersionAsync.
        /// </summary>
        Version GetLatestLCPVersion();

        Task<string> SendChatBotMessageAsync(string jsonMessage, bool isInitialized, CancellationToken token);
    }
}

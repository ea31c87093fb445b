/*
 * Provides the device interfaces for a simulated drive. Group, parameter, menu, status and alarm
 * queries run after a short artificial delay and read from the IMockDevice. Groups and parameters
 * are cast to the simulator's DeviceParameterGroup and DeviceParameter types, so they must come
 * from that model. Dorrevia parameter reads and writes build a drive reference from the identifier
 * through SplitFcIndex or a plain numeric conversion, then go through Connection's VariableService
 * synchronously inside Task.Run. Many other members throw NotImplementedException or return fixed
 * values such as false, null, empty strings or version 0.0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using WLCP.Adapter.Device.GARDEZO.Core;
using WLCP.Adapter.Device.Simulator;
using WLCP.Adapter.Device.Simulator.Model;
using IDevice = WLCP.Core.Device.IDevice;
using ILogger = WLCP.Core.Logger.ILogger;

namespace WLCP.Adapter.Device.GARDEZO.SimulatorExtension
{
    /// <summary>
    /// Simulated drive: parameter groups, status and alarms come from the mock model, while
    /// Dorrevia parameters are read and written on the real drive through Connection.
    /// </summary>
    public class Device : IDevice, IDeviceWithConnection
    {
        /// <summary>
        /// Supplies the root group, status parameters and alarms, and is never replaced after
        /// construction.
        /// </summary>
        private readonly IMockDevice _mockDataModel;
        private readonly ILogger _logger;

        /// <summary>
        /// The drive's VariableService and its Connection.DeviceType are read on every Dorrevia
        /// read or write. Nothing checks it for null, so a null drive only fails once such a
        /// parameter is used.
        /// </summary>
        public global::GARDEZO.Core.Drive.IDrive Connection { get; }

        /// <summary>
        /// Internal, so only code in this assembly creates the device, and the arguments are stored
        /// without validation.
        /// </summary>
        internal Device(IMockDevice mockDataModel, global::GARDEZO.Core.Drive.IDrive connection, ILogger logger)
        {
            _mockDataModel = mockDataModel;
            Connection = connection;
            _logger = logger;
        }

        #region IDevice interface implementations

        public byte DeviceId { get; set; }
        public string SerialNumber { get; set; }
        public string StatusMessage { get; set; }
        public string ActiveSetup { get; internal set; }
        public string EditSetup { get; internal set; }

        /// <summary>
        /// Nothing assigns this property, so it stays null. GetStatusParameters returns the mock
        /// model's list instead.
        /// </summary>
        public IList<IDeviceParameter> StatusParameters { get; }

        public IList<string> StatusParameterValues { get; internal set; }

        public MotorDirection MotorRotationDirection { get; }
        public Task<IDictionary<byte, string>> GetDevicesAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public DeviceStatus Status { get; internal set; }

        public DeviceMode Mode { get; }

        /// <summary>
        /// The answer is always LocalControl, whatever the Mode property holds.
        /// </summary>
        public Task<DeviceMode> GetDeviceModeAsync(CancellationToken token)
        {
            return Task.FromResult(DeviceMode.LocalControl);
        }

        public bool HasActiveAlarm { get; }
        public bool HasActiveWarning { get; }

        #endregion

        #region IBaseDevice interface implementations
        public event DeviceStateEventHandler DeviceStateChanged;

        #endregion

        #region IParameterDevice interface implementations

        public event EventHandler<IList<IDeviceParameter>> StatusParametersChanged;
        public event EventHandler<IList<string>> StatusParameterValuesChanged;
        public event EventHandler<string> SerialNumberChanged;

        #endregion

        #region IAlarmDevice interface implementations

        public Action<IDevice, IDeviceAlarm> AlarmListener { get; set; }

        #endregion

        #region IDevice interface implementations

        /// <summary>
        /// A null parent yields the model's root groups, and any other parent yields its children.
        /// A parent that is not a DeviceParameterGroup throws InvalidCastException. Cancelling the
        /// token before or during the 100 ms delay cancels the task.
        /// </summary>
        public async Task<IList<IDeviceParameterGroup>> GetChildrenAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return await Task.Run(async () =>
            {
                await Task.Delay(100, token);
                return parent == null ? _mockDataModel.RootGroup : ((DeviceParameterGroup)parent).Children;
            }, token);
        }

        public Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the same root groups as GetChildrenAsync with a null parent.
        /// </summary>
        public async Task<IList<IDeviceParameterGroup>> GetQuickMenuAsync(CancellationToken token)
        {
            return await Task.Run(async () =>
            {
                await Task.Delay(100, token);
                return _mockDataModel.RootGroup;
            }, token);
        }

        /// <summary>
        /// A null parent gives an empty list. Only parameters whose IsVisible is true are returned,
        /// and each one must be a DeviceParameter or the cast throws. If a group's Parameters is
        /// null, the ?. makes the whole result null rather than an empty list.
        /// </summary>
        public async Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return await Task.Run(async () =>
            {
                await Task.Delay(100, token);
                return (parent != null ? ((DeviceParameterGroup) parent).Parameters : new List<IDeviceParameter>())
                    ?.Where(parameter => ((DeviceParameter) parameter).IsVisible)
                    .ToList();
            }, token);
        }

        public Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All parameters are handled one after another on one worker thread, and the result holds
        /// one string per input in input order. The token only stops the task if it is cancelled
        /// before the task starts, because the loop itself never checks it. A failed live read
        /// contributes "ERROR!" rather than throwing, and a null list throws when the loop starts.
        /// </summary>
        public async Task<IList<string>> GetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
        {
            return await Task.Run(() =>
                {
                    IList<string> toReturn = new List<string>();

                    foreach (var parameter in parameters)
                    {
                        // Dorrevia parameters are read live from the connected drive. All other
                        // parameters take their value from the mock data model, so one call can
                        // mix both sources.
                        if (parameter is DorreviaParameter)
                        {
                            // The data type enum goes through int to reach the ushort the drive
                            // expects. The conversion index is formatted with the invariant
                            // culture, so the formatter text does not change with the thread's
                            // culture.
                            toReturn.Add(ReadParameter((parameter as DorreviaParameter).Name, (parameter as DorreviaParameter).Identifier, (ushort)(int)(parameter as DorreviaParameter).DataType, (parameter as DorreviaParameter).ConversionIndex.ToString(CultureInfo.InvariantCulture)));
                        }
                        else
                        {
                            // Any parameter that is neither a DorreviaParameter nor a
                            // DeviceParameter makes this cast throw.
                            toReturn.Add(((DeviceParameter) parameter).Value);
                        }
                    }

                    return toReturn;
                }
            , token);
        }

        public Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only valueAsString is used. parameterValue, valueAsBinary, valueAsDateTime and
        /// valueAsTimeSpan are ignored for every parameter type.
        /// </summary>
        public async Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null)
        {
            if (parameter is DorreviaParameter)
            {
                // For a parameter of type Text, WriteParameter sizes the drive variable from the
                // string's length, so a null valueAsString throws there.
                return await Task.Run(() => WriteParameter(parameter.Name, parameter.Identifier, valueAsString, (ushort)(int)(parameter as DorreviaParameter).DataType, (parameter as DorreviaParameter).ConversionIndex.ToString(CultureInfo.InvariantCulture), parameter.Type == ParameterType.Text));
            }

            return -1;
        }

        public Task<bool> NewSetParameterValueAsync(IDeviceParameterValue parameterValue, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The list comes from the mock model, not from the StatusParameters property, which stays
        /// null.
        /// </summary>
        public IList<IDeviceParameter> GetStatusParameters()
        {
            return _mockDataModel.StatusParameters;
        }

        public async Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<long> StartListeningForValuesAsync(IDeviceParameter parameter, TimeValuePairsUpdate updateListener)
        {
            throw new NotImplementedException();
        }

        public Task StopListeningForValuesAsync(TimeValuePairsUpdate updateListener)
        {
            throw new NotImplementedException();
        }

        public Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<IList<MetaData>> CreateBackupMetadataAsync(string name)
        {
            throw new NotImplementedException();
        }

        public Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Waits 1.5 seconds before answering. A cancelled token throws TaskCanceledException
        /// instead of returning the model's alarms.
        /// </summary>
        public async Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token)
        {
            await Task.Delay(1500, token);
            return _mockDataModel.Alarms;
        }

        public Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// After the same delay, the result is always an empty list, whatever alarm is passed.
        /// </summary>
        public async Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token)
        {
            await Task.Delay(1500, token);
            return new List<IDeviceAlarmParameter>();
        }

        public async Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token)
        {
            return new List<IDeviceParameter>();
        }

        public Task ResetAsync()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No search is made, and the result is null after 200 ms unless the token cancels the
        /// delay first.
        /// </summary>
        public async Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token)
        {
            await Task.Delay(200, token);
            return null;
        }

        /// <summary>
        /// Always reports failure, and the device mode is left unchanged.
        /// </summary>
        public async Task<bool> SetModeAsync(DeviceMode mode)
        {
            return false;
        }

        public Task BlinkLedsAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds a drive reference from the identifier and creates a variable of the given data
        /// type, size and formatter. It then assigns the value as text and sends it with
        /// SetVariableValue. It runs synchronously, and SetParameterValueAsync moves it onto a
        /// worker thread.
        /// </summary>
        private int WriteParameter(string name, string identifier, string value, ushort dataType, string formatter = null, bool isString = false)
        {
            int length = 0;
            global::GARDEZO.Core.Common.Reference.IReference reference = null;

            // VLT drives address parameters by a combined "group-index" identifier, while
            // other drive types take the identifier as a plain 16-bit number. A non-numeric
            // identifier on those other types makes Convert.ToInt16 throw.
            reference = Connection.Connection.DeviceType == global::GARDEZO.Core.Common.Identification.DeviceType.VLT ? new global::GARDEZO.API.Common.DeviceReference(SplitFcIndex(identifier)) : new global::GARDEZO.API.Common.DeviceReference(Convert.ToInt16(identifier));

            // Only text values get a size. For example, writing "abc" as text creates a variable
            // of size 3, while a non-text write keeps size 0.
            if (isString)
            {
                length = value.Length;
            }

            var parameter = Connection.VariableService.CreateVariableValue(dataType, size: length, formatter: formatter);

            parameter.ValueAsString = value;

            var result = Connection.VariableService.SetVariableValue(reference, parameter);

            if (result != null && result.Ok)
            {
                _logger.DebugWithFormat("Written parameter {0}, ID {1} to drive {2} succeeded. Value = {3}", name, identifier, Connection.Connection.DeviceType, value);
                // Success is reported as 255 and failure as -1. SetParameterValueAsync also
                // returns -1 for any parameter that is not a DorreviaParameter.
                return 255;
            }
            else
            {
                // The ?. operators let a null result still be logged, with an empty error and
                // error code.
                _logger.ErrorWithFormat("Failed to write parameter {0}, ID {1} to drive {2} succeeded. Error = {3}, Errorcode= {4}", name, identifier, Connection.Connection.DeviceType, result?.Error, result?.ErrorCode);
                return -1;
            }
        }

        /// <summary>
        /// Builds the reference the same way WriteParameter does, then asks the drive for the value
        /// with the given data type and formatter. A failed read is not logged and returns "ERROR!"
        /// in place of a value.
        /// </summary>
        private string ReadParameter(string name, string identifier, ushort dataType = 0, string formatter = null)
        {
            global::GARDEZO.Core.Common.Reference.IReference reference = Connection.Connection.DeviceType == global::GARDEZO.Core.Common.Identification.DeviceType.VLT ? new global::GARDEZO.API.Common.DeviceReference(SplitFcIndex(identifier)) : reference = new global::GARDEZO.API.Common.DeviceReference(Convert.ToInt16(identifier));

            var paramState = Connection.VariableService.GetVariableValue(reference, dataType, formatter);

            if (paramState.Ok)
            {
                _logger.DebugWithFormat("Reading parameter {0}, ID {1} from drive {2} succeeded. Value = {3}", name, identifier, Connection.Connection.DeviceType, paramState.Value.ValueAsString);
                // The string comes from the drive library's ValueAsString, so the formatter passed
                // in decides how it looks.
                return paramState.Value.ValueAsString;
            }
            else
            {
                return "ERROR!";
            }
        }

        /// <summary>
        /// Turns "group-index" into group × 100 + index, so "1-23" becomes 1 × 100 + 23 = 123. An
        /// identifier without '-' throws IndexOutOfRangeException, and parts after a second '-' are
        /// ignored. A group above 255 overflows the byte conversion, and a sum above 65535
        /// overflows the final ushort conversion. Both throw OverflowException.
        /// </summary>
        private ushort SplitFcIndex(string identifier)
        {
            var splittedIndex = identifier.Split('-');
            return Convert.ToUInt16((Convert.ToUInt16(splittedIndex[1])) + (Convert.ToByte(splittedIndex[0]) * 100));
        }

        /// <summary>
        /// Does nothing, and Connection is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// There is no motor speed parameter, so the result is always null.
        /// </summary>
        public Task<IDeviceParameter> GetMotorSpeedParameterAsync(CancellationToken token)
        {
            return System.Threading.Tasks.Task.FromResult<IDeviceParameter>(null);
        }

        public event EventHandler DriveDisconnected;

        public Task<IMotorSpeedSettings> GetMotorSpeedSettingsAsync(bool getOnlySpeed, bool getOnlyDirection, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task SetMotorSpeedReferenceAsync(double reference, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ArePasswordsEqualAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ChangeInitialPasswordAsync(string newPassword, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task SetActiveDeviceAsync(int driveId)
        {
            throw new NotImplementedException();
        }

        public event EventHandler<IList<IDeviceAlarm>> NewAlertDiscovered;

        public string GetStatusMessage()
        {
            throw new NotImplementedException();
        }

        public Task<string> GetActiveSetupAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetEditSetupAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetDriveSerialAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task CloseConnectionAsync()
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsMotorSpinningAsync()
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetMenuPasswordAsync(string password)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always reports that LCP restore is supported.
        /// </summary>
        public Task<bool> IsLcpRestoreSupported()
        {
            return System.Threading.Tasks.Task.FromResult(true);
        }

        public Task<DeviceMode> GetDeviceModeLabelAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0)
        {
            throw new NotImplementedException();
        }

        public Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false)
        {
            throw new NotImplementedException();
        }

        public event EventHandler ParameterChanged;

        /// <summary>
        /// The method has no awaits, so it completes synchronously with an empty string.
        /// GetLCPFirmwareVersionAsync does the same.
        /// </summary>
        public async Task<string> GetDriveFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }

        public async Task<string> GetLCPFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }

        /// <summary>
        /// The result is an empty string from a worker thread. A token already cancelled before the
        /// run starts yields a cancelled task instead.
        /// </summary>
        public async Task<string> GetDeviceFCType(CancellationToken token)
        {
            return await Task.Run(() => "", token);
        }

        public async Task<bool> IsDriveVersionIncompatible(CancellationToken token)
        {
            return await Task.Run(() => false, token);
        }

        public async Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token)
        {
            return await Task.Run(() => false, token);
        }

        /// <summary>
        /// new Version() is 0.0, and GetLatestLCPVersion returns that same value synchronously.
        /// </summary>
        public async Task<Version> GetLatestDriveVersionAsync(CancellationToken token)
        {
            return await Task.Run(() => new Version(), token);
        }

        public Version GetLatestLCPVersion()
        {
            return new Version();
        }
        public Task<string> SendChatBotMessageAsync(string jsonMessage, bool isInitialized, CancellationToken token)
        {
            throw new NotImplementedException();
        }

        public Task DisposeDevice(IDevice device)
        {
            throw new NotImplementedException();
        }

        #endregion IDevice interface implementations

    }
}

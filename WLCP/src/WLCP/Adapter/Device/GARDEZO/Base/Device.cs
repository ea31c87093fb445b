/*
 * Adapts a drive connection to the application's device interface, with derived classes supplying
 * the protocol-specific reads through the abstract members. The constructor reads the serial
 * number synchronously and then starts a long-running loop. That loop fetches the device type
 * once, then on each pass checks connection health, marks the device Ready and, about once a
 * second, refreshes status parameters, their values, alarms, setups and motor direction, raising
 * events for each. When a health check fails, the device is marked Disconnected, DriveDisconnected
 * is raised and a reconnect is attempted. A separate listening loop streams one parameter's values
 * in batches until it is stopped, and Dispose cancels the main loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARDEZO.API;
using GARDEZO.API.Common;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Drive.Data;
using WLCP.Adapter.Device.GARDEZO.Core;
using WLCP.Adapter.Device.Simulator;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.XmlParser;
using MenuType = WLCP.Core.Device.MenuType;

namespace WLCP.Adapter.Device.GARDEZO.Base
{
  public abstract class Device : IDevice, IDeviceWithConnection
  {
    public event EventHandler DriveDisconnected;
    public event EventHandler ParameterChanged;
    public event EventHandler<IList<IDeviceAlarm>> NewAlertDiscovered;
    public event EventHandler<string> SerialNumberChanged;
    public event DeviceStateEventHandler DeviceStateChanged;
    public event EventHandler<IList<IDeviceParameter>> StatusParametersChanged;
    public event EventHandler<IList<string>> StatusParameterValuesChanged;

    /// <summary>
    /// Cancelled only by Dispose; it ends the background status loop and stops OnConnectionTimeout
    /// from raising DriveDisconnected or reconnecting.
    /// </summary>
    private readonly CancellationTokenSource _cts = new CancellationTokenSource();
    /// <summary>
    /// A failed alarm check counts against this limit, so with 2 the third consecutive failure
    /// (count 3 &gt; 2) becomes a disconnect condition.
    /// </summary>
    protected const int MaxAlarmFailCount = 2;
    /// <summary>
    /// IsPollCounterIncreased tolerates up to this many checks without poll progress; the next one
    /// reports failure and resets the count.
    /// </summary>
    private int _maxPollFailCount = 10;
    protected readonly ILogger Logger;
    protected readonly IXmlParser Parser;
    protected readonly IContainer Container;

    /// <summary>
    /// Filled by the first GetDevicesAsync call and never cleared here, so later calls return the
    /// same dictionary even when it is empty.
    /// </summary>
    private Dictionary<byte, string> _devices;
    public IDrive Connection { get; }
    public string SerialNumber { get; private set; }
    public string StatusMessage { get; private set; }
    public string ActiveSetup { get; private set; }
    public string EditSetup { get; private set; }
    public MotorDirection MotorRotationDirection { get; private set; }
    public IList<IDeviceParameter> StatusParameters { get; private set; }
    public IList<string> StatusParameterValues { get; private set; }

    private int _alarmFailCount;
    /// <summary>
    /// Advanced only at the end of a completed status pass; IsPollCounterIncreased compares it with
    /// _pollCounterCheck to see whether the loop is still making progress.
    /// </summary>
    private int _pollCounter;
    private int _pollCounterCheck;
    private int _pollFailCount;
    /// <summary>
    /// Toggled on every CheckActiveAlarmsAsync call, so only every second call actually queries
    /// alarms.
    /// </summary>
    private bool _isChecked;
    /// <summary>
    /// Restarted by StartListeningForValuesAsync; the offsets of the streamed values are measured
    /// in milliseconds from that restart.
    /// </summary>
    private readonly Stopwatch _parameterPollTimer = new Stopwatch();
    private CancellationTokenSource _parameterPollCancellationTokenSource;
    private TimeValuePairsUpdate _updateListener;
    private IDeviceParameter _parameterToPoll;

    /// <summary>
    /// Compared by the background loop with GetDeviceModeAsync; while null (before any
    /// SetModeAsync), mode changes are not detected.
    /// </summary>
    protected DeviceMode? PreviousMode;
    protected DeviceMode? PreviousModeLabel;
    private const ushort DeviceTypeParameter = 1540;

    public abstract Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token);
    public abstract Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token);
    public abstract Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token);
    public abstract Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token);
    public abstract Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token);
    public abstract Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null);
    public abstract Task<bool> ArePasswordsEqualAsync(CancellationToken token);
    public abstract Task<bool> ChangeInitialPasswordAsync(string newPassword, CancellationToken token);
    public abstract IList<IDeviceParameter> GetStatusParameters();
    public abstract string GetStatusMessage();
    public abstract Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token);
    public abstract Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token);
    public abstract Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token);
    public abstract Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token);
    public abstract Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token);
    public abstract Task<IList<MetaData>> CreateBackupMetadataAsync(string name);
    public abstract Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token);
    public abstract Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token);
    public abstract Task<string> GetActiveSetupAsync(CancellationToken token);
    public abstract Task<string> GetEditSetupAsync(CancellationToken token);
    public abstract Task<string> GetDriveSerialAsync(CancellationToken token);
    protected abstract Task<bool> CheckLcpCopyCompatibilityByFirmwareVersion(CancellationToken token);
    public abstract Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token);
    public abstract Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token);
    public abstract Task<DeviceMode> GetDeviceModeAsync(CancellationToken token);
    public abstract Task<DeviceMode> GetDeviceModeLabelAsync(CancellationToken token);
    protected abstract string GetParameterValue(IDeviceParameter parameter);
    public abstract Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token);
    public abstract Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0);
    public abstract Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token);
    public abstract Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token);
    public abstract Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token);
    public abstract Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false);
    public abstract Task<string> GetDriveFirmwareVersionAsync(CancellationToken token);
    public abstract Task<string> GetLCPFirmwareVersionAsync(CancellationToken token);
    public abstract Task<string> GetDeviceFCType(CancellationToken token);
    public abstract Task<bool> IsDriveVersionIncompatible(CancellationToken token);
    public abstract Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token);
    public abstract Task<Version> GetLatestDriveVersionAsync(CancellationToken token);
    public abstract Version GetLatestLCPVersion();
    public abstract Task<string> SendChatBotMessageAsync(string jsonMessage, bool isInitialized, CancellationToken token);

    public void RaiseParameterChanged()
    {
      ParameterChanged?.Invoke(this, EventArgs.Empty);
    }

    public void RaiseSerialNumberChanged()
    {
      SerialNumberChanged?.Invoke(this, SerialNumber);
    }

    public void RaiseStatusParametersChanged()
    {
      StatusParametersChanged?.Invoke(this, StatusParameters);
    }

    public void RaiseStatusParameterValuesChanged()
    {
      StatusParameterValuesChanged?.Invoke(this, StatusParameterValues);
    }

    protected Device() {}

    /// <summary>
    /// Blocks on the serial number read before returning, and leaves the polling loop running until
    /// Dispose.
    /// </summary>
    protected Device(IDrive connection, ILogger logger, IXmlParser parser, IContainer container = null)
    {
      Connection = connection;
      Logger = logger;
      Parser = parser;
      // Writes through to the connection, so drive address 1 is selected before the serial number
      // and device type are read.
      DeviceId = 1;
      Container = container?.GetInstance();

      UpdateSerialNumber();

      // A failed device type fetch is only logged; the loop still starts.
      Task.Factory.StartNew(async () =>
      {
        try
        {
          Container.DeviceType = await GetDeviceType(CancellationToken.None);
        }
        catch (Exception ex)
        {
          Logger.Error("Could not fetch device type", ex);
        }

        while (!_cts.Token.IsCancellationRequested)
        {
          try
          {
            if (CheckConnectionState())
            {
              // True after OnConnectionTimeout has set Disconnected, and on any pass where Status
              // was not yet Ready, so state events fire once when the link recovers.
              var deviceStatusChanged = Status != DeviceStatus.Ready;
              // Only queries the drive once SetModeAsync has recorded a mode, and blocks this loop
              // until the answer arrives.
              var deviceModeChanged = PreviousMode.HasValue && GetDeviceModeAsync(CancellationToken.None).Result != PreviousMode.Value;

              // Checked after the blocking read so that a Dispose during that call does not
              // overwrite its Disconnected status with Ready.
              if (_cts.Token.IsCancellationRequested)
              {
                return;
              }

              Status = DeviceStatus.Ready;
              if (deviceStatusChanged || deviceModeChanged)
              {
                RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.StatusState));
                RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.ControlState));
              }
              // The second CheckConnectionState call sees an unchanged _pollCounter, so it adds
              // one to _pollFailCount; the next pass's first call sees progress and resets it.
              // Passes are skipped while a setup or backup runs, and IsPollCounterIncreased does
              // not count that stall as a failure.
              if (!Container.IsParameterSetupOrBackUpRunning && CheckConnectionState())
              {
                if (_cts.Token.IsCancellationRequested)
                {
                  break;
                }
                // Sets the pace to about one pass per second; cancellation during the wait throws,
                // the catch below logs it, and the loop condition then exits.
                await Task.Delay(1000, _cts.Token);
                // The parameter list is refreshed on even passes (0, 2, 4, ...), while values are
                // read on every pass.
                if (_pollCounter % 2 == 0 || _pollCounter == 0)
                {
                  StatusParameters = GetStatusParameters();
                  RaiseStatusParametersChanged();
                }

                StatusParameterValues = GetStatusParameterValues();

                // On the first pass the values event is raised here and again below, so listeners
                // receive it twice.
                if (_pollCounter == 0)
                {
                  RaiseStatusParameterValuesChanged();
                }

                // Because of the _isChecked toggle, alarms are actually queried only on every
                // second pass.
                CheckActiveAlarmsAsync();
                StatusMessage = GetStatusMessage();
                ActiveSetup = GetActiveSetup();
                // Must follow GetActiveSetup: ParseEditSetup returns ActiveSetup for the "A" case,
                // so this order gives it the current pass's value.
                EditSetup = GetEditSetup();
                MotorRotationDirection = GetMotorDirection();
                RaiseStatusParameterValuesChanged();
                _pollCounter++;
              }
            }
          }
          catch (TimeoutException ex)
          {
            // Only a timeout forces the disconnect path; other errors are logged and the next pass
            // retries.
            Logger.Error("Failed to re-init connection to " + connection.Connection.Identifier + "!", ex);
            OnConnectionTimeout();
          }
          catch (Exception ex)
          {
            Logger.Error("Failed to re-init connection to " + connection.Connection.Identifier + "!", ex);
          }
        }
      }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Returns true when the counter has advanced since the last check, is still 0, or a
    /// setup/backup is running. Example: counter stuck at 5 and checked 11 times gives fail counts
    /// 1 to 10 (true), then 11 &gt; 10, so it resets and returns false. An exception is treated as
    /// healthy.
    /// </summary>
    private bool IsPollCounterIncreased()
    {
      try
      {
        if (_cts.Token.IsCancellationRequested)
        {
          return false;
        }

        if (_pollCounter != 0 && _pollCounter <= _pollCounterCheck && !Container.IsParameterSetupOrBackUpRunning)
        {
          _pollFailCount++;

          if (_pollFailCount > _maxPollFailCount)
          {
            _pollFailCount = 0;
            return false;
          }

          return true;
        }

        // Progress was seen, so the fail streak restarts and the current counter becomes the new
        // baseline.
        _pollFailCount = 0;
        _pollCounterCheck = _pollCounter;

        return true;
      }
      catch (Exception ex)
      {
        Logger.Error("Poll count check error: ", ex);
        return true;
      }
    }

    /// <summary>
    /// Also called from GetMotorSpeedSettingsAsync, so those calls advance the poll-check counters
    /// and can trigger a reconnect.
    /// </summary>
    protected bool CheckConnectionState()
    {
      var state = CheckDisconnectConditions();

      if (state >= 1)
      {
        OnConnectionTimeout();

        return false;
      }

      return true;
    }
    /// <summary>
    /// Because of the else-if chain the result is only 0 or 1. IsPollCounterIncreased is always
    /// evaluated first, so its counters move on every call even when a later condition would also
    /// fail.
    /// </summary>
    private int CheckDisconnectConditions()
    {
      int result = 0;
      if (!IsPollCounterIncreased())
      {
        result++;
      }
      else if (Connection.Connection.DataLinkState == DataLinkState.Disconnected)
      {
        result++;
      }
      else if (Connection.Connection.ProtocolState == ProtocolState.Disconnected)
      {
        result++;
      }
      else if (_alarmFailCount > MaxAlarmFailCount)
      {
        result++;
      }

      return result;
    }

    private void OnConnectionTimeout()
    {
      // Set even after Dispose, whereas the event and reconnect below are skipped once cancelled.
      Status = DeviceStatus.Disconnected;

      if (!_cts.Token.IsCancellationRequested)
      {
        DriveDisconnected?.Invoke(this, EventArgs.Empty);
        Logger.DebugWithFormat("{0} connection lost. Trying to reconnect.", Connection.Connection.Identifier);

        try
        {
          Connection.Connection.ReConnect(1000);
        }
        catch (Exception ex)
        {
          Logger.Error("Failed to re-init connection to " + Connection.Connection.Identifier + "!", ex);
        }

        // Cleared so the alarm failures that led here do not trigger another disconnect on the
        // next pass.
        _alarmFailCount = 0;
      }
    }

    /// <summary>
    /// Blocks the caller until the derived class returns the serial, then notifies listeners even
    /// if the value did not change.
    /// </summary>
    private void UpdateSerialNumber()
    {
      SerialNumber = GetDriveSerialAsync(CancellationToken.None).Result;
      RaiseSerialNumberChanged();
    }

    private async Task CheckActiveAlarmsAsync()
    {
      // The first call sets the flag and returns; the second clears it and proceeds, so the
      // pattern is skip, check, skip, check.
      _isChecked = !_isChecked;
      if (_isChecked)
      {
        return;
      }

      try
      {
        // A drive that reports an empty alarm line is treated as having no alarms. AlarmState is
        // raised on every such check.
        if (string.IsNullOrEmpty(Connection.DeviceInfo.GetAllInfos().FirstOrDefault(info => info.Type == DeviceInfoType.VLT_AlarmLine)?.Value))
        {
          HasActiveAlarm = false;
          HasActiveWarning = false;
          RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.AlarmState));
          return;
        }

        var alarms = await GetActiveAlarmsAsync(CancellationToken.None);

        // A null list returns without resetting _alarmFailCount, so earlier failures still count.
        if (alarms == null)
        {
          return;
        }

        // Alarms and warnings are separated by IsAlarm, and one list may set both flags.
        var hasNewActiveAlarm = alarms.FirstOrDefault(alarm => alarm.IsAlarm) != null;
        var hasNewWarning = alarms.FirstOrDefault(alarm => !alarm.IsAlarm) != null;

        if (HasActiveWarning != hasNewWarning || hasNewActiveAlarm != HasActiveAlarm)
        {
          HasActiveAlarm = hasNewActiveAlarm;
          HasActiveWarning = hasNewWarning;
          RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.AlarmState));
        }

        // Raised on every check that returns entries, not only when they differ from the previous
        // check, so AlarmState can fire twice in one call.
        if (alarms.Count > 0)
        {
          NewAlertDiscovered?.Invoke(this, alarms);
          RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.AlarmState));
        }

        _alarmFailCount = 0;
      }
      catch (Exception)
      {
        // Rethrown after counting; once the count exceeds MaxAlarmFailCount,
        // CheckDisconnectConditions reports a disconnect.
        _alarmFailCount++;
        throw;
      }
    }

    #region IDevice interface

    /// <summary>
    /// Proxies the connection's device id, truncated to a byte on read; setting it changes which
    /// drive later requests address.
    /// </summary>
    public byte DeviceId
    {
      get => (byte)Connection.Connection.DeviceId;
      set => Connection.Connection.DeviceId = value;
    }

    /// <summary>
    /// Probes addresses 1 and 2 by switching DeviceId, reading variable 0xC12 on each and keeping
    /// those that answer Ok, keyed by address. It then restores the original id. Lookup failures
    /// are logged as missing drives, and the result is cached in _devices.
    /// </summary>
    public async Task<IDictionary<byte, string>> GetDevicesAsync(CancellationToken token)
    {
      return await Task.Factory.StartNew(() =>
      {
        if (_devices != null)
        {
          return _devices;
        }

        var drives = new Dictionary<byte, string>();

        var id = DeviceId;

        for (byte i = 1; i <= 2; i++)
        {
          DeviceId = i;

          try
          {
            var drive = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)0xC12));

            if (drive.Ok)
            {
              drives.Add(i, drive.Value.ValueAsString);
            }
          }
          catch (Exception)
          {
            Logger.WarningWithFormat("Drive id {0} not found from bus.", i);
          }
        }

        DeviceId = id;

        return _devices = drives;
      }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    public DeviceStatus Status { get; private set; }
    public bool HasActiveAlarm { get; protected set; }
    public bool HasActiveWarning { get; protected set; }

    /// <summary>
    /// The parent must be a DeviceParameterGroup, since its Element is read through a cast; only
    /// members that are both menus and visible become child groups.
    /// </summary>
    public async Task<IList<IDeviceParameterGroup>> GetChildrenAsync(IDeviceParameterGroup parent, CancellationToken token)
    {
      return await Task.Factory.StartNew(() =>
      {
        IList<IDeviceParameterGroup> groups = new List<IDeviceParameterGroup>();
        var group = ((DeviceParameterGroup)parent).Element;
        var memberES = Connection.DataModel.GetMenu(group);

        if (memberES != null)
        {
          foreach (var member in memberES)
          {
            if (member.IsMenu && member.IsVisible)
            {
              groups.Add(new DeviceParameterGroup(member, Parser, parent));
            }
          }
        }

        return groups;
      }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    /// <summary>
    /// Keeps the order of NewGetParameterValuesAsync, so index i is the value of parameters[i].
    /// </summary>
    public async Task<IList<string>> GetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
    {
      return (await NewGetParameterValuesAsync(parameters, token)).Select(deviceParameterValue => deviceParameterValue.ValueAsString).ToList();
    }

    /// <summary>
    /// Any previous listener is stopped first, and the timer restart makes returned start times and
    /// value offsets relative to this call. StartNew with an async lambda yields a
    /// Task&lt;Task&gt;, so awaiting it only waits until the loop's first await, not for the loop
    /// to end.
    /// </summary>
    public async Task<long> StartListeningForValuesAsync(IDeviceParameter parameter, TimeValuePairsUpdate updateListener)
    {
      // Logged before the new parameter is assigned, so this shows the previously listened id or
      // "n/a".
      Logger.DebugWithFormat("Stating to listen parameter Id {0}", _parameterToPoll != null ? _parameterToPoll.Identifier : "n/a");

      if (_parameterToPoll != null)
      {
        await StopListeningForValuesAsync(null);
      }

      _parameterToPoll = parameter;
      _updateListener = updateListener;
      _parameterPollCancellationTokenSource = new CancellationTokenSource();
      var pollToken = _parameterPollCancellationTokenSource.Token;

      _parameterPollTimer.Restart();

      await Task.Factory.StartNew(async () =>
      {
        while (!pollToken.IsCancellationRequested)
        {
          try
          {
            var values = new List<ITimeValuePair>();

            // Batches ten consecutive reads, each stamped with the elapsed time, before one
            // listener call.
            for (var i = 0; i < 10; i++)
            {
              var value = await GetParameterValuesAsync(new[] { _parameterToPoll }, pollToken);
              values.Add(new TimeValuePair
              {
                TimeOffset = _parameterPollTimer.ElapsedMilliseconds,
                Value = value[0],
                Identifier = _parameterToPoll.Identifier
              });
            }

            // Keeps only readings whose identifier matches the currently listened parameter, so a
            // batch read before a switch of parameter is dropped.
            var filteredValues = values.Where(x => x.TimeOffset <= _parameterPollTimer.ElapsedMilliseconds && x.Identifier == _parameterToPoll.Identifier).ToList();
            _updateListener?.Invoke(filteredValues);
          }
          catch (Exception ex)
          {
            Logger.Error("Failed to fetch parameter ID " + (_parameterToPoll != null ? _parameterToPoll.Identifier : "n/a") + " value!", ex);
          }
        }
      }, TaskCreationOptions.LongRunning);

      var startTime = _parameterPollTimer.ElapsedMilliseconds;
      Logger.DebugWithFormat("Now listening parameter Id {0}, start time {1}", _parameterToPoll != null ? _parameterToPoll.Identifier : "n/a", startTime);
      return startTime;
    }

    /// <summary>
    /// The argument is not used. Expects a listener to be running: StartListeningForValuesAsync
    /// creates the token source that this cancels, disposes and clears.
    /// </summary>
    public async Task StopListeningForValuesAsync(TimeValuePairsUpdate updateListener)
    {
      Logger.DebugWithFormat("Stopping to listen parameter Id {0}", _parameterToPoll != null ? _parameterToPoll.Identifier : "n/a");
      _parameterPollCancellationTokenSource.Cancel();
      _parameterPollCancellationTokenSource.Dispose();
      _parameterPollCancellationTokenSource = null;

      _parameterPollTimer.Stop();

      _updateListener = null;
      _parameterToPoll = null;
    }

    public async Task ResetAsync()
    {
      await Task.Factory.StartNew(() =>
      {
        Connection.DeviceControl.ResetActiveFaults();
      }, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// FwdMode and JogMode both start the motor and differ only in the flag passed. StopMode stops
    /// it, and any other mode throws ArgumentOutOfRangeException, which surfaces through the await
    /// before any event is raised.
    /// </summary>
    public async Task<bool> SetModeAsync(DeviceMode mode)
    {
      await Task.Factory.StartNew(() =>
      {
        switch (mode)
        {
          case DeviceMode.FwdMode:
            Connection.DeviceControl.StartMotor(true);
            break;

          case DeviceMode.StopMode:
            Connection.DeviceControl.StopMotor(false);
            break;

          case DeviceMode.JogMode:
            Connection.DeviceControl.StartMotor(false);
            break;

          default:
            throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
        }

        // PreviousMode is what the background loop compares with GetDeviceModeAsync, so this
        // choice decides whether the next pass raises state events. Example: FwdMode with
        // reference site "1" records JogMode, JogMode with site "2" records FwdMode, and any other
        // combination records the requested mode.
        var referenceSite = GetReferenceSite();
        // We need to do some magic to distinguish mode go fast/jog
        if (mode == DeviceMode.FwdMode
            && referenceSite == "1")
        {
          PreviousMode = DeviceMode.JogMode;
        }
        else if (mode == DeviceMode.JogMode
                 && referenceSite == "2")
        {
          PreviousMode = DeviceMode.FwdMode;
        }
        else
        {
          PreviousMode = mode;
        }
        // The label always keeps the requested mode, even when PreviousMode was swapped.
        PreviousModeLabel = mode;

      }, TaskCreationOptions.LongRunning);

      // Returns true whenever the command did not throw.
      RaiseDeviceStateChanged(new DeviceStateEventArgs(DeviceStateEventArgs.ChangeType.ControlState));

      return true;
    }

    public async Task<bool> SetMenuPasswordAsync(string password)
    {
      return await Task.Run(() => { return Connection.DataModel.SetPassword(password); });
    }

    public async Task BlinkLedsAsync()
    {
      await Task.Factory.StartNew(() =>
      {
        Connection.DeviceControl.BlinkLed(10000);
      });
    }

    public async Task CloseConnectionAsync()
    {
      await Task.Factory.StartNew(() =>
      {
        Connection.DeviceControl.SignalAppClosing();
      });
    }

    /// <summary>
    /// The background loop ends at its next cancellation check or during its delay; afterwards
    /// OnConnectionTimeout no longer raises DriveDisconnected or reconnects.
    /// </summary>
    public void Dispose()
    {
      _cts.Cancel();
      Status = DeviceStatus.Disconnected;
    }

    /// <summary>
    /// Disposes the connection of the device passed in, not this instance's; the device must
    /// implement IDeviceWithConnection, and null is ignored.
    /// </summary>
    public async Task DisposeDevice(IDevice device)
    {
      await Task.Run(() =>
      {
        if (device != null)
        {
          API1.DeviceConnector.DisposeDevice(((IDeviceWithConnection)device).Connection);
        }
      });
    }

    public async Task<IMotorSpeedSettings> GetMotorSpeedSettingsAsync(bool getOnlySpeed, bool getOnlyDirection, CancellationToken token)
    {
      return await Task.Factory.StartNew(() =>
      {
        var motorSpeedSettings = new MotorSpeedSettings();

        // When the health check fails, a default settings object is returned without reading the
        // drive.
        if (!CheckConnectionState()) { return motorSpeedSettings; }

        var data = Connection.DeviceControl.GetStatus();

        // With no status data, speed, direction and control state stay at their defaults, but the
        // unit block below still runs unless getOnlySpeed is set.
        if (data != null)
        {
          motorSpeedSettings.MotorDirection = GetMotorDirection();

          // Direction-only requests return here, skipping speed and unit reads.
          if (getOnlyDirection)
          {
            return motorSpeedSettings;
          }

          motorSpeedSettings.ActualSpeed = data.ActualSpeedInReferenceUnits;
          motorSpeedSettings.SpeedReference = Connection.DeviceControl.SpeedReference;
          switch (data.MotorState)
          {
            case global::GARDEZO.Core.Device.Control.MotorState.Running:
              motorSpeedSettings.ControlState = WLCP.Core.Device.ControlState.Running;
              break;

            default:
              motorSpeedSettings.ControlState = WLCP.Core.Device.ControlState.Stopped;
              break;
          }
        }

        if (!getOnlySpeed)
        {
          // Local mode unit "1" (the value read from parameter 0-05) gives a fixed 0 to 100
          // percent range; otherwise the unit text and limits come from the drive.
          if (GetLocalModeUnit() == "1")
          {
            motorSpeedSettings.Unit = "%";
            motorSpeedSettings.MaxSpeedReference = 100;
            motorSpeedSettings.MinSpeedReference = 0;
          }
          else
          {
            motorSpeedSettings.Unit = Parser.GetValueById(Connection.DeviceControl.SpeedReferenceUnit);
            motorSpeedSettings.MaxSpeedReference = Connection.DeviceControl.SpeedReferenceMax;
            motorSpeedSettings.MinSpeedReference = Connection.DeviceControl.SpeedReferenceMin;
          }
        }

        return motorSpeedSettings;
      }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    /// <summary>
    /// Reads status again on its own, so GetMotorSpeedSettingsAsync queries the drive twice.
    /// Clockwise maps to Forward, counter-clockwise to Reverse, and any other value or missing
    /// status to None.
    /// </summary>
    private MotorDirection GetMotorDirection()
    {
      var data = Connection.DeviceControl.GetStatus();

      if (data != null)
      {
        switch (data.MotorDirection)
        {
          case global::GARDEZO.Core.Device.Control.MotorDirection.Clockwise:
            return MotorDirection.Forward;
          case global::GARDEZO.Core.Device.Control.MotorDirection.CounterClockwise:
            return MotorDirection.Reverse;
          default:
            return MotorDirection.None;
        }
      }

      return MotorDirection.None;
    }

    public async Task SetMotorSpeedReferenceAsync(double reference, CancellationToken token)
    {
      await Task.Factory.StartNew(() =>
      {
        Connection.DeviceControl.SpeedReference = reference;
      }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    #endregion IDevice interface

    protected void RaiseDeviceStateChanged(DeviceStateEventArgs args)
    {
      DeviceStateChanged?.Invoke(this, args);
    }

    /// <summary>
    /// Values with the "LD-30" prefix map to a fixed string; any other value is returned with its
    /// dashes removed, for example "AB-12" becomes "AB12". A failed read propagates to the caller,
    /// and the constructor logs it.
    /// </summary>
    protected async Task<string> GetDeviceType(CancellationToken token)
    {
      return await Task.Factory.StartNew(() =>
      {
        var response = Connection.VariableService.GetVariableValue(new DeviceReference(DeviceTypeParameter));

        if (response.Value.ValueAsString.StartsWith("LD-30", StringComparison.Ordinal))
        {
          return "FC302";
        }

        return response.Value.ValueAsString.Replace("-", "");
      }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    /// <summary>
    /// Writes a one-byte value to variable 50 and reports true exactly when the reply's error code
    /// is 0x11; an exception also yields true.
    /// </summary>
    public async Task<bool> IsMotorSpinningAsync()
    {
      return await Task.Factory.StartNew(() =>
      {
        try
        {
          var data = new byte[] { 1 };
          var value = Connection.VariableService.CreateVariableValue(68, null, 0, data.Length);
          value.ValueAsBinary = data;
          var status = Connection.VariableService.SetVariableValue(new DeviceReference((ushort)50), value);
          return status.ErrorCode == 0x11;
        }
        catch (Exception)
        {
          return true;
        }
      });
    }

    /// <summary>
    /// Null entries become empty strings so the result lines up index by index with
    /// StatusParameters; for example [A, null, B] gives [valueA, "", valueB]. A null or empty list
    /// gives an empty result.
    /// </summary>
    private List<string> GetStatusParameterValues()
    {
      var parameterValues = new List<string>();

      var countOfValues = StatusParameters?.Count ?? 0;

      if (StatusParameters == null || countOfValues == 0)
      {
        return parameterValues;
      }

      for (int i = 0; i < countOfValues; i++)
      {
        if (StatusParameters[i] == null)
        {
          parameterValues.Add(string.Empty);
        }
        else
        {
          var parameterValue = GetParameterValue(StatusParameters[i]);
          parameterValues.Add(parameterValue);
        }
      }

      return parameterValues;
    }
    /// <summary>
    /// Read failures are logged and give an empty string, which also reaches ParseEditSetup's "A"
    /// case.
    /// </summary>
    private string GetActiveSetup()
    {
      try
      {
        var activeSetup = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)0xF));
        return activeSetup.Value.ValueAsString;
      }
      catch (Exception ex)
      {
        Logger.Error("Could not fetch active setup from parameter 0-15", ex);
        return string.Empty;
      }
    }

    private string GetLocalModeUnit()
    {
      try
      {
        var localModeUnit = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)0x5));
        return localModeUnit.Value.ValueAsString;
      }
      catch (Exception ex)
      {
        Logger.Error("Could not fetch local mode unit value from parameter 0-05", ex);
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns an empty string on failure, in which case SetModeAsync records the requested mode
    /// unchanged.
    /// </summary>
    protected string GetReferenceSite()
    {
      try
      {
        var referenceSite = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)0x139));
        return referenceSite.Value.ValueAsString;
      }
      catch (Exception ex)
      {
        Logger.Error("Could not fetch reference site value from parameter 3-13", ex);
        return string.Empty;
      }
    }

    /// <summary>
    /// The decimal, binary and unsigned conversions reproduce the same number, so the result is
    /// just the decimal value in hex. Example: "10" becomes "1010", then 10, then "A", which yields
    /// ActiveSetup; "18" becomes "12", which yields "2". Non-numeric text throws and is logged,
    /// giving an empty string.
    /// </summary>
    private string GetEditSetup()
    {
      try
      {
        var parameterValue = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)0xE)).Value.ValueAsString;

        var binary = Convert.ToString(Convert.ToInt32(parameterValue, 10), 2);

        var newHex = string.Format("{0:X}", Convert.ToUInt32(binary, 2));

        return ParseEditSetup(newHex);
      }
      catch (Exception ex)
      {
        Logger.Error("Could not fetch edit setup from parameter 0-14", ex);
        return string.Empty;
      }
    }

    /// <summary>
    /// A hex string ending in "A" returns ActiveSetup; otherwise only its last hex digit is kept.
    /// </summary>
    private string ParseEditSetup(string editSetupAsHex)
    {
      if (editSetupAsHex == null)
      {
        return string.Empty;
      }
      if (editSetupAsHex.EndsWith("A", StringComparison.Ordinal))
      {
        return ActiveSetup;
      }
      return editSetupAsHex.Substring(editSetupAsHex.Length - 1, 1);
    }

    /// <summary>
    /// Returns null on failure, which IsLcpRestoreSupported treats as not supported.
    /// </summary>
    private Version GetProtocolVersion()
    {
      try
      {
        var version = Connection.Connection.ProtocolVersion;
        return version;
      }
      catch (Exception ex)
      {
        Logger.Error("Could not get protocol version", ex);
        return null;
      }
    }

    /// <summary>
    /// A protocol version of 1.0.0 or higher is enough. Lower versions fall back to the derived
    /// firmware check, and an unreadable version returns false without that fallback.
    /// </summary>
    public async Task<bool> IsLcpRestoreSupported()
    {
      var protocolVersionRequired = new Version("1.0.0");
      var protocolVersion = GetProtocolVersion();

      if (protocolVersion == null)
      {
        return false;
      }

      var restoreSupported = protocolVersion >= protocolVersionRequired;

      if (!restoreSupported)
      {
        restoreSupported = await CheckLcpCopyCompatibilityByFirmwareVersion(CancellationToken.None);
      }

      return restoreSupported;
    }
  }
}

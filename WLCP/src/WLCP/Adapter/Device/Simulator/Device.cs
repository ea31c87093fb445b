/*
 * Stands in for a real drive behind the IDevice interface, answering from an in-memory mock device
 * and an XML parser after short artificial delays. The constructor starts a polling loop that
 * refreshes the status snapshot every other 2-second tick and raises the two status events.
 * Parameter reads and writes go through DeviceParameter and DeviceParameterValue objects held by
 * the mock device, so a value written through one call is what later reads of that same object
 * return. Graph listening runs a second loop that feeds sine-shaped samples to a callback until
 * StopListeningForValuesAsync clears its flag. Dispose cancels the polling loop, and the chatbot
 * method sends a real HTTP POST.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Adapter.Device.Simulator.Model;
using WLCP.Adapter.Device.Simulator.Model.Helpers;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator
{
    /// <summary>
    /// Holds the simulated state that callers read: mode, alert flags and the status snapshot.
    /// SetModeAsync, GetMenuAsync, ResetAsync and the polling loop change this state, and
    /// DeviceStateChanged or the status events report the change.
    /// </summary>
    public class Device : IDevice
    {
        /// <summary>
        /// Cancellation token source.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Mock device.
        /// </summary>
        private readonly IMockDevice _mockDevice;

        /// <summary>
        /// Parser.
        /// </summary>
        private readonly IXmlParser _xmlParser;

        /// <summary>
        /// Poll counter.
        /// </summary>
        private int _pollCounter;

        /// <summary>
        /// Graph task.
        /// </summary>
        private Task _graphTask;

        /// <summary>
        /// Is graph task running.
        /// </summary>
        private volatile bool _isGraphTaskRunning;

        /// <summary>
        /// The device modes.
        /// </summary>
        public DeviceMode Mode { get; internal set; } = DeviceMode.LCPRemoteMode;

        /// <summary>
        /// Hands subscribers the current StatusParameters list. With no subscribers this does
        /// nothing.
        /// </summary>
        public void RaiseStatusParametersChanged()
        {
            this.StatusParametersChanged?.Invoke(this, this.StatusParameters);
        }

        public void RaiseStatusParameterValuesChanged()
        {
            this.StatusParameterValuesChanged?.Invoke(this, this.StatusParameterValues);
        }

        /// <summary>
        /// Graph random.
        /// </summary>
        private readonly Random _graphValueRandom = new Random();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mockDevice">Mock device.</param>
        /// <param name="parser">Parser.</param>
        internal Device(IMockDevice mockDevice, IXmlParser parser)
        {
            this._mockDevice = mockDevice;
            this._xmlParser = parser;

            // Filled once here so StatusMessage has a value before the first poll, which runs only
            // after the first 2-second delay.
            this.StatusMessage = this.GetStatusMessage();

            // The loop runs on its own long-running task and is never awaited. Each pass waits 2 s
            // and refreshes only on even counts. Trace: count 0 refreshes at about 2 s, count 1
            // skips at 4 s, and count 2 refreshes at 6 s, so the status updates roughly every 4 s.
            Task.Factory.StartNew(async () =>
            {
                while (!this._cts.IsCancellationRequested)
                {
                    // After Dispose this throws TaskCanceledException, which ends the loop inside
                    // the discarded task.
                    await Task.Delay(2000, this._cts.Token);

                    if (this._pollCounter % 2 == 0 || this._pollCounter == 0)
                    {
                        // StatusParameters must be set first, because GetStatusParameterValues
                        // below builds its list from this property.
                        this.StatusParameters = this._mockDevice.StatusParameters;
                        this.RaiseStatusParametersChanged();

                        // Blocks the loop thread for about 200 ms per call. Each of these two
                        // calls yields the fixed setup "1".
                        this.ActiveSetup = this.GetActiveSetupAsync(CancellationToken.None).Result;
                        this.EditSetup = this.GetEditSetupAsync(CancellationToken.None).Result;

                        this.StatusParameterValues = this.GetStatusParameterValues();

                        this.StatusMessage = this.GetStatusMessage();

                        // Raised only after the values and the message are updated, so handlers
                        // read the fresh snapshot.
                        this.RaiseStatusParameterValuesChanged();
                    }

                    this._pollCounter++;
                }
            }, TaskCreationOptions.LongRunning);
        }

        public byte DeviceId { get; set; }

        public DeviceStatus Status { get; internal set; }

        public string SerialNumber { get; private set; }

        public string StatusMessage { get; internal set; }

        public string ActiveSetup { get; internal set; }

        public string EditSetup { get; internal set; }

        public IList<IDeviceParameter> StatusParameters { get; internal set; }

        public IList<string> StatusParameterValues { get; internal set; }

        public MotorDirection MotorRotationDirection { get; internal set; }

        public bool HasActiveAlarm { get; internal set; }

        public bool HasActiveWarning { get; internal set; }

        public event DeviceStateEventHandler DeviceStateChanged;

        public event EventHandler<IList<IDeviceParameter>> StatusParametersChanged;

        public event EventHandler<IList<string>> StatusParameterValuesChanged;

        public event EventHandler<string> SerialNumberChanged;

        public event EventHandler ParameterChanged;

        /// <summary>
        /// Reports the current Mode at once, with no delay. GetDeviceModeLabelAsync returns the
        /// same value.
        /// </summary>
        public Task<DeviceMode> GetDeviceModeAsync(CancellationToken token)
        {
            return Task.FromResult(this.Mode);
        }

        /// <summary>
        /// Handlers get only the kind of change and must read the new state from the device's
        /// properties.
        /// </summary>
        private void NotifyDeviceStateChanged(DeviceStateEventArgs.ChangeType changeType)
        {
            DeviceStateEventArgs eventArgs = new DeviceStateEventArgs(changeType);
            this.DeviceStateChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// The flag is set before the event is raised, so AlertState handlers already see
        /// HasActiveAlarm as true.
        /// </summary>
        private void MakeActiveAlarm()
        {
            this.HasActiveAlarm = true;
            this.NotifyDeviceStateChanged(DeviceStateEventArgs.ChangeType.AlertState);
        }

        private void MakeActiveWarning()
        {
            this.HasActiveWarning = true;
            this.NotifyDeviceStateChanged(DeviceStateEventArgs.ChangeType.AlertState);
        }

        /// <summary>
        /// Sets the mode and then raises a Mode change after a 300 ms delay. The result is always
        /// true.
        /// </summary>
        public async Task<bool> SetModeAsync(DeviceMode mode)
        {
            await Task.Delay(300);

            this.Mode = mode;
            this.NotifyDeviceStateChanged(DeviceStateEventArgs.ChangeType.Mode);

            return true;
        }

        public Task BlinkLedsAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// A null parent means the root, which returns the mock's RootGroup. Any other parent must
        /// be a DeviceParameterGroup, or the as-cast yields null and reading Children throws.
        /// </summary>
        public async Task<IList<IDeviceParameterGroup>> GetChildrenAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return await Task.Run(async () =>
                {
                    await Task.Delay(500, token);

                    // Check if parent is null (root), return root group...
                    return parent == null ? this._mockDevice.RootGroup : (parent as DeviceParameterGroup).Children;
                },
                token);
        }

        /// <summary>
        /// Requesting an alert menu also creates the alert. ActiveWarning sets the warning flag and
        /// returns the root groups. ActiveAlarm sets the alarm flag and returns the quick group.
        /// Each of these raises AlertState. Every other menu type falls through and returns null.
        /// </summary>
        public async Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                IList<IDeviceParameterGroup> menu = null;

                switch (menuType)
                {
                    // Display alert...
                    case MenuType.ActiveWarning:
                        this.MakeActiveWarning();
                        menu = this._mockDevice.RootGroup;
                        break;

                    // Display alarm...
                    case MenuType.ActiveAlarm:
                        this.MakeActiveAlarm();
                        menu = this._mockDevice.QuickGroup;
                        break;
                }

                return menu;
            },
            token,
            TaskCreationOptions.LongRunning,
            TaskScheduler.Default);
        }

        /// <summary>
        /// After 500 ms, returns the parent's visible parameters. A null parent gives an empty
        /// list, and a group whose Parameters is null gives null. Each parameter must be a
        /// DeviceParameter for the IsVisible filter.
        /// </summary>
        public async Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return await Task.Run(async () =>
            {
                await Task.Delay(500, token);

                // Check if parent is null (root), return empty list...
                var tempParameters = parent == null
                    ? new List<IDeviceParameter>()
                    : (parent as DeviceParameterGroup).Parameters;

                return tempParameters?.Where(parameter => (parameter as DeviceParameter).IsVisible).ToList();
            },
            token);
        }

        /// <summary>
        /// Builds one flat menu with no delay: the visible parameters come first, then the child
        /// groups. A group with 2 visible parameters and 3 children gives 5 items, and the
        /// parameters take indices 0 and 1. A null parent gives only the root groups.
        /// </summary>
        public Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return Task.Run<IList<IDeviceMenuItem>>(async () =>
            {
                // Check if parent is null (root), use no parameters...
                var tempParameters = parent == null
                    ? new List<IDeviceParameter>()
                    : (parent as DeviceParameterGroup).Parameters;

                var visibleParameters = tempParameters?.Where(parameter => (parameter as DeviceParameter).IsVisible).ToList();

                // Falls back to an empty list, so AddRange below always has a target even when
                // Parameters is null.
                List<IDeviceMenuItem> list = visibleParameters?.Select(deviceParameter => new DeviceMenuItem(deviceParameter)).Cast<IDeviceMenuItem>().ToList() ?? new List<IDeviceMenuItem>();

                var tempGroups = parent == null
                    ? this._mockDevice.RootGroup
                    : (parent as DeviceParameterGroup).Children;

                IEnumerable<DeviceMenuItem> tempGroupContent = tempGroups?.Select(deviceParameterGroup => new DeviceMenuItem(deviceParameterGroup));

                if (tempGroupContent != null)
                {
                    list.AddRange(tempGroupContent);
                }

                return list;
            },
            token);
        }

        /// <summary>
        /// Returns the values in the same order as the input. The foreach casts each entry to
        /// DeviceParameter, so any other IDeviceParameter implementation throws
        /// InvalidCastException.
        /// </summary>
        public async Task<IList<string>> GetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
        {
            return await Task.Run(async () =>
            {
                await Task.Delay(500, token);

                List<string> values = new List<string>();

                foreach (DeviceParameter parameter in parameters)
                {
                    values.Add(parameter.Value);
                }

                return values;
            },
            token);
        }

        /// <summary>
        /// Entries that are not DeviceParameter are skipped, so the result can be shorter than the
        /// input, and positions then no longer match the input list.
        /// </summary>
        public Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
        {
            return Task.Run<IList<IDeviceParameterValue>>(async () =>
                    {
                        await Task.Delay(500, token);

                        List<IDeviceParameterValue> values = new List<IDeviceParameterValue>();

                        foreach (var parameter in parameters)
                        {
                            var deviceParameter = parameter as DeviceParameter;

                            if (deviceParameter != null)
                            {
                                values.Add(deviceParameter.DeviceValue);
                            }
                        }

                        return values;
                    },
                    token);
        }

        /// <summary>
        /// Gives the parameter's current string value, or an empty string when the parameter is not
        /// a DeviceParameter.
        /// </summary>
        public Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token)
        {
            return Task.Run(async () =>
            {
                await Task.Delay(500, token);

                return parameter is DeviceParameter dp ? dp.DeviceValue.ValueAsString : string.Empty;

            }, token);
        }

        /// <summary>
        /// Always completes with 0xFF, which ChangeInitialPasswordAsync treats as success. Failures
        /// surface as exceptions from the awaited task, not as another code.
        /// </summary>
        public async Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = default, TimeSpan? valueAsTimeSpan = default)
        {
            return await Task.Run(async () =>
                {
                    // Rebuilds the choice list from the parser on every write, before any status
                    // slot is set from it.
                    FC302MockStatusParameters.CreateStatusParameterChoiceList(this._xmlParser);

                    // Only identifiers 0-20 to 0-24 change a status slot. Every other parameter
                    // (and an array element, written without a parameter) skips the switch and
                    // only gets its value set below.
                    switch (parameter?.Identifier)
                    {
                        case "0-20":
                            // The string is a 1-based position in the choice list, so "3" selects
                            // ElementAt(2), the third choice. A non-numeric or null string throws
                            // from int.Parse, and a position past the list's end throws from
                            // ElementAt. An entry that is not a DorreviaParameter is stored as
                            // null.
                            FC302MockStatusParameters.Parameter020 = FC302MockStatusParameters.StatusParameterChoiceList.ElementAt(int.Parse(valueAsString) - 1) as DorreviaParameter;
                            break;

                        case "0-21":
                            FC302MockStatusParameters.Parameter021 = FC302MockStatusParameters.StatusParameterChoiceList.ElementAt(int.Parse(valueAsString) - 1) as DorreviaParameter;
                            break;

                        case "0-22":
                            FC302MockStatusParameters.Parameter022 = FC302MockStatusParameters.StatusParameterChoiceList.ElementAt(int.Parse(valueAsString) - 1) as DorreviaParameter;
                            break;

                        case "0-23":
                            FC302MockStatusParameters.Parameter023 = FC302MockStatusParameters.StatusParameterChoiceList.ElementAt(int.Parse(valueAsString) - 1) as DorreviaParameter;
                            break;

                        case "0-24":
                            FC302MockStatusParameters.Parameter024 = FC302MockStatusParameters.StatusParameterChoiceList.ElementAt(int.Parse(valueAsString) - 1) as DorreviaParameter;
                            break;
                    }

                    // The value goes to the parameter's own value, or to the given value (an
                    // array element) when no parameter is named, in the first form given.
                    await this.NewSetParameterValueAsync(parameter != null ? (parameter as DeviceParameter).DeviceValue : parameterValue, valueAsString, valueAsBinary, valueAsDateTime, valueAsTimeSpan);

                    // 0xFF is the success value that ChangeInitialPasswordAsync compares against.
                    return 0xFF;
                });
        }

        /// <summary>
        /// Applies only the first form that is not null, in this order: string, binary, DateTime,
        /// TimeSpan. A value that is not a DeviceParameterValue, or a call with every form null,
        /// changes nothing and still returns true after 300 ms.
        /// </summary>
        public Task<bool> NewSetParameterValueAsync(IDeviceParameterValue parameterValue, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = default, TimeSpan? valueAsTimeSpan = default)
        {
            return Task.Run(async () =>
            {
                await Task.Delay(300);

                DeviceParameterValue deviceValue = parameterValue as DeviceParameterValue;

                if (deviceValue == null)
                {
                    return true;
                }

                if (valueAsString != null)
                {
                    deviceValue.ValueAsString = valueAsString;
                }
                else if (valueAsBinary != null)
                {
                    deviceValue.ValueAsBinary = valueAsBinary;
                }
                else if (valueAsDateTime != null)
                {
                    deviceValue.ValueAsDateTime = valueAsDateTime;
                }
                else if (valueAsTimeSpan != null)
                {
                    deviceValue.ValueAsTimeSpan = valueAsTimeSpan;
                }

                return true;
            });
        }

        /// <summary>
        /// Reads the mock's list directly and synchronously. The StatusParameters property, by
        /// contrast, is a snapshot taken by the polling loop.
        /// </summary>
        public IList<IDeviceParameter> GetStatusParameters()
        {
            return this._mockDevice.StatusParameters;
        }

        public async Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token)
        {
            await Task.Delay(200, token);

            return this._mockDevice.DriveProfileParameters;
        }

        /// <summary>
        /// Time is counted in milliseconds from DateTime ticks. Each batch spreads its samples
        /// evenly from just after the previous batch's end up to now. The value returned is the
        /// start time that the first batch's offsets build on.
        /// </summary>
        public Task<long> StartListeningForValuesAsync(IDeviceParameter parameter, TimeValuePairsUpdate updateListener)
        {
            long refInit = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

            this._isGraphTaskRunning = true;

            this._graphTask = Task.Factory.StartNew(async () =>
                {
                    while (this._isGraphTaskRunning)
                    {
                        // Random.Next excludes the upper bound, so the wait is 100 to 499 ms.
                        int delayedTime = this._graphValueRandom.Next(100, 500);

                        // Starts one millisecond after the previous batch ended, so two batches
                        // never share a time offset.
                        long refInitBefore = refInit + 1;

                        await Task.Delay(delayedTime);

                        refInit = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

                        long interval = refInit - refInitBefore;

                        // Keeps the spread at least as long as the requested wait, even if the
                        // clock reports a shorter elapsed time.
                        interval = Math.Max(interval, delayedTime);

                        // Gives 5 to 19 samples per batch.
                        int numberOfValues = this._graphValueRandom.Next(5, 20);

                        List<ITimeValuePair> valuePairs = new List<ITimeValuePair>();

                        for (int i = 0; i < numberOfValues; i++)
                        {
                            // The step is integer-divided. Trace: refInitBefore 1001, interval 309
                            // and 10 samples give a step of 30, so the offsets are 1001, 1031 and
                            // so on up to 1271. Each value is sin(i/π) times NumericMax, so sample
                            // 0 is always 0.
                            TimeValuePair timeValuePair = new TimeValuePair
                            {
                                TimeOffset = i == 0 ? refInitBefore : refInitBefore + ((interval / numberOfValues) * i),
                                Value = (Math.Sin(i / Math.PI) * parameter.NumericMax).ToString()
                            };

                            valuePairs.Add(timeValuePair);
                        }

                        if (valuePairs.Count > 0)
                        {
                            updateListener(valuePairs);
                        }
                    }
                },
                TaskCreationOptions.LongRunning);

            return Task.FromResult(refInit);
        }

        /// <summary>
        /// Clearing the flag lets the loop exit at its next check, which comes after any delay
        /// already in progress.
        /// </summary>
        public async Task StopListeningForValuesAsync(TimeValuePairsUpdate updateListener)
        {
            this._isGraphTaskRunning = false;

            await this._graphTask;

            this._graphTask = null;
        }

        /// <summary>
        /// Waits 5 s and then returns a fixed backup: one active setup, number 1, holding a single
        /// parameter "0" with no cells. Cancellation during the delay throws instead of returning
        /// null.
        /// </summary>
        public async Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token)
        {
            await Task.Delay(5000, token);

            if (token.IsCancellationRequested)
            {
                return null;
            }

            ParameterBackup backup = new ParameterBackup
            {
                Setups = new List<ParameterBackupSetup>
                {
                    new ParameterBackupSetup
                    {
                        Number = 1,
                        Active = true,
                        Parameters = new List<Parameter>
                        {
                            new Parameter
                            {
                                Id = "0",
                                Cells = new List<ParameterCell>(),
                                DataType = (ushort) ParameterCell.Types.Default
                            }
                        }
                    }
                }
            };

            return backup;
        }

        /// <summary>
        /// Builds the metadata synchronously. Only the name entry depends on the argument, and the
        /// other three values are fixed.
        /// </summary>
        public async Task<IList<MetaData>> CreateBackupMetadataAsync(string name)
        {
             return new List<MetaData>()
            {
                new MetaData()
                {
                    Value = "some time",
                    Type = MetaDataType.timestamp
                },
                new MetaData()
                {
                    Value = "DEMO",
                    Type = MetaDataType.device_type
                },
                 new MetaData()
                {
                    Value = name,
                    Type = MetaDataType.name
                },
                 new MetaData()
                {
                    Value = "DEMO",
                    Type = MetaDataType.product_serial_number
                }
            };
        }

        /// <summary>
        /// Simulates a 5-second restore. The empty list means no parameters are reported back.
        /// </summary>
        public async Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token)
        {
            await Task.Delay(5000, token);

            return new List<ParameterReference>();
        }

        /// <summary>
        /// Raises NewAlertDiscovered with the same list it returns, before returning it.
        /// </summary>
        public async Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token)
        {
            await Task.Delay(1000, token);

            this.NewAlertDiscovered?.Invoke(this, this._mockDevice.Alarms);

            return this._mockDevice.Alarms;
        }

        /// <summary>
        /// Keeps only the entries flagged as alarms, dropping warnings from the log.
        /// </summary>
        public async Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token)
        {
            await Task.Delay(700, token);

            return this._mockDevice.Alarms.Where(fault => fault.IsAlarm).ToList();
        }

        /// <summary>
        /// After 1 s, returns the same three sample parameters whatever alarm is passed.
        /// </summary>
        public async Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token)
        {
            await Task.Delay(1000, token);

            return new List<IDeviceAlarmParameter>
            {
                new DeviceAlarmParameter
                {
                    Identifier = "0",
                    IsString = false,
                    Name = "Test param 1",
                    Unit = "Hz",
                    Value = "25"
                },
                new DeviceAlarmParameter
                {
                    Identifier = "1",
                    IsString = false,
                    Name = "Test param 2",
                    Unit = "Hz",
                    Value = "35"
                },
                new DeviceAlarmParameter
                {
                    Identifier = "2",
                    IsString = false,
                    Name = "Test param 3",
                    Unit = "Hz",
                    Value = "45"
                }
            };
        }

        public async Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token)
        {
            return new List<IDeviceParameter>();
        }

        /// <summary>
        /// Clears both alert flags and then raises a single AlertState change after 300 ms.
        /// </summary>
        public async Task ResetAsync()
        {
            await Task.Run(async () =>
                        {
                            await Task.Delay(300);

                            this.HasActiveWarning = false;
                            this.HasActiveAlarm = false;
                            this.NotifyDeviceStateChanged(DeviceStateEventArgs.ChangeType.AlertState);
                        });
        }

        /// <summary>
        /// Identifiers 30-92 and 15-51 get a new object with a fixed string value on every call, so
        /// a value written to one of these objects is not seen by a later lookup. Every other
        /// identifier is looked up in the mock's dictionary, and a missing key returns null. A null
        /// search string throws on Equals.
        /// </summary>
        public async Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token)
        {
            await Task.Delay(200, token);

            if (searchCriteria.Equals("30-92"))
            {
                return new DeviceParameter(this._xmlParser)
                {
                    DeviceValue = new DeviceParameterValue
                    {
                        ValueAsString = "Pass019223G4sdads556"
                    }
                };
            }

            if (searchCriteria.Equals("15-51"))
            {
                return new DeviceParameter(this._xmlParser)
                {
                    DeviceValue = new DeviceParameterValue
                    {
                        ValueAsString = "Pass019223G4556"
                    }
                };
            }

            // This will have to do for now...!
            this._mockDevice.Parameters.TryGetValue(searchCriteria, out IDeviceParameter parameter);

            return parameter;
        }

        /// <summary>
        /// Offers the same three choices for any parameter.
        /// </summary>
        public async Task<IList<string>> GetValuesForParameterAsync (IDeviceParameter parameter, CancellationToken token)
        {
            await Task.Delay(1000, token);

            return new List<string> { "1", "2", "3"  };
        }

        /// <summary>
        /// Cancelling stops the polling loop. A second Dispose makes Cancel throw
        /// ObjectDisposedException, which is caught, so repeated calls do no harm.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this._cts.Cancel();
                this._cts.Dispose();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Treats the last status parameter as the motor speed, and returns null when the list is
        /// empty.
        /// </summary>
        public async Task<IDeviceParameter> GetMotorSpeedParameterAsync(CancellationToken token)
        {
            await Task.Delay(200, token);

            var lastParam = this._mockDevice.StatusParameters.LastOrDefault();

            return lastParam;
        }

        public event EventHandler DriveDisconnected;

        public async Task<IMotorSpeedSettings> GetMotorSpeedSettingsAsync(bool getOnlySpeed, bool getOnlyDirection, CancellationToken token)
        {
            await Task.Delay(200, token);

            return this._mockDevice.MotorSpeedSettings;
        }

        /// <summary>
        /// Stores the reference only when the settings are the concrete MotorSpeedSettings type,
        /// and ignores it otherwise. There is no delay, and the token is not observed.
        /// </summary>
        public Task SetMotorSpeedReferenceAsync(double reference, CancellationToken token)
        {
            if (this._mockDevice.MotorSpeedSettings is MotorSpeedSettings motorSpeedSettings)
            {
                motorSpeedSettings.SpeedReference = reference;
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Compares the 4 characters that end one before the last character of each password. For
        /// example, "ABCDEFGH" (length 8) gives Substring(3, 4), which is "DEFG". Two null
        /// passwords compare equal.
        /// </summary>
        public async Task<bool> ArePasswordsEqualAsync(CancellationToken token)
        {
            IDeviceParameter defaultPasswordParameter = await this.FindParameterAsync("15-51", token);

            string defaultPass = defaultPasswordParameter?.Value?.ValueAsString;

            IDeviceParameter initialPasswordParameter = await this.FindParameterAsync("30-92", token);

            string userPass = initialPasswordParameter?.Value?.ValueAsString;

            try
            {
                // A password shorter than 5 characters makes Substring throw, and the catch below
                // then reports the passwords as equal.
                string defaultPassCutted = defaultPass?.Substring(defaultPass.Length - 5, 4);

                string userPassCutted = userPass?.Substring(userPass.Length - 5, 4);

                return defaultPassCutted == userPassCutted;
            }
            catch (Exception)
            {
                // If exception then retrieving initial password is not valid
                return true;
            }
        }

        /// <summary>
        /// Passwords shorter than 13 characters are rejected without writing. A null password
        /// throws on Length.
        /// </summary>
        public async Task<bool> ChangeInitialPasswordAsync (string newPassword, CancellationToken token)
        {
            if (newPassword.Length < 13)
            {
                return false;
            }

            IDeviceParameter parameter = await this.FindParameterAsync("30-92", token);

            // Fake for now (valid length is 13 chars...!)
            int result = await this.SetParameterValueAsync(parameter, valueAsString: newPassword);
            return result == 0xFF;
        }

        /// <summary>
        /// Lists three fixed drives with ids 0, 1 and 2.
        /// </summary>
        public async Task<IDictionary<byte, string>> GetDevicesAsync(CancellationToken token)
        {
            await Task.Delay(200, token);

            return new Dictionary<byte, string>
            {
                {0x00, "Drive 1"},
                {0x01, "Drive 2"},
                {0x02, "Drive 3"}
            };
        }

        public Task SetActiveDeviceAsync(int driveId)
        {
            return Task.FromResult(true);
        }

        public event EventHandler<IList<IDeviceAlarm>> NewAlertDiscovered;

        /// <summary>
        /// Joins the three parser texts with single spaces into one status line.
        /// </summary>
        public string GetStatusMessage()
        {
            return (this._xmlParser.GetValueById("7782") + " " + this._xmlParser.GetValueById("7786") + " " + this._xmlParser.GetValueById("7852"));
        }

        /// <summary>
        /// Ignores the token and returns the fixed setup "1" after 200 ms. GetEditSetupAsync does
        /// the same.
        /// </summary>
        public async Task<string> GetActiveSetupAsync(CancellationToken token)
        {
            await Task.Delay(200);
            return "1";
        }

        public async Task<string> GetEditSetupAsync(CancellationToken token)
        {
            await Task.Delay(200);
            return "1";
        }

        public Task<string> GetDriveSerialAsync(CancellationToken token)
        {
            return Task.FromResult("DD");
        }

        public Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token)
        {
            return Task.FromResult("");
        }

        public Task CloseConnectionAsync()
        {
            return Task.FromResult("");
        }

        public Task<bool> IsMotorSpinningAsync()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Builds one string per status slot, in the same order as StatusParameters, so indices
        /// line up. A null slot gives an empty string: for example, [p, null, q] gives [p's value,
        /// "", q's value].
        /// </summary>
        private List<string> GetStatusParameterValues()
        {
            List<string> result = new List<string>();

            int count = this.StatusParameters?.Count ?? 0;

            // A null or empty list gives an empty result rather than null, so subscribers can
            // always enumerate it.
            if (this.StatusParameters == null || count == 0)
            {
                return result;
            }

            for (int i = 0; i < count; i++)
            {
                if (this.StatusParameters[i] == null)
                {
                    result.Add(string.Empty);
                    continue;
                }

                string valueAsString = this.StatusParameters[i].Value.ValueAsString;
                result.Add(valueAsString);
            }

            return result;
        }

        public Task<bool> IsLcpRestoreSupported()
        {
            return Task.FromResult(true);
        }

        public Task<DeviceMode> GetDeviceModeLabelAsync (CancellationToken token)
        {
            return Task.FromResult(this.Mode);
        }

        /// <summary>
        /// Each call returns a new MockWizardStartStopResult. StopWizardAsync does the same.
        /// </summary>
        public Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token)
        {
            return Task.FromResult(new MockWizardStartStopResult() as IWizardStartStopResult);
        }

        public Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token)
        {
            return Task.FromResult(new MockWizardStartStopResult() as IWizardStartStopResult);
        }

        /// <summary>
        /// The simulated drive has no wizard pages, so there is no page to describe or move between.
        /// </summary>
        public Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token)
        {
            return Task.FromResult<IWizardPageDescription>(null);
        }

        public Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0)
        {
            return Task.FromResult(false);
        }

        public Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token)
        {
            return Task.FromResult(false);
        }

        public Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// The simulated menus have no password, so any password opens them.
        /// </summary>
        public Task<bool> SetMenuPasswordAsync(string password)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The simulated drive holds no connection, so there is nothing to release.
        /// </summary>
        public Task DisposeDevice(IDevice device)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The simulated drive is an FC302 (Fc302Mock).
        /// </summary>
        public Task<string> GetDeviceFCType(CancellationToken token)
        {
            return Task.FromResult("FC302");
        }

        /// <summary>
        /// The simulated drive and LCP report no firmware version, so they are never out of date,
        /// and no newer version is known for them.
        /// </summary>
        public Task<bool> IsDriveVersionIncompatible(CancellationToken token)
        {
            return Task.FromResult(false);
        }

        public Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token)
        {
            return Task.FromResult(false);
        }

        public Task<Version> GetLatestDriveVersionAsync(CancellationToken token)
        {
            return Task.FromResult<Version>(null);
        }

        public Version GetLatestLCPVersion()
        {
            return null;
        }

        public async Task<string> GetDriveFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }

        public async Task<string> GetLCPFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }

        /// <summary>
        /// Posts the JSON message to the chatbot server URL and returns the response body as text.
        /// It returns null if anything throws, including a network failure, an error status
        /// (GetResponseAsync raises WebException) or cancellation.
        /// </summary>
        public async Task<string> SendChatBotMessageAsync (string jsonMessage, bool isInitialized, CancellationToken token)
        {
            var url = new Uri(string.Format(WLCP.Core.Connection.ChatbotServer.Url, string.Empty));

            var request = (HttpWebRequest)WebRequest.Create(WLCP.Core.Connection.ChatbotServer.Url);

            try
            {
                // Register the delegate to the provided cancellation token...:
                using (var ctsDelegate = token.Register(request.Abort))
                {
                    // The headers must be set before GetRequestStreamAsync, because the request
                    // cannot be changed once its stream is open.
                    request.Method = "POST";
                    request.ContentType = "application/json; charset=UTF-8";
                    request.Accept = "application/json";

                    var httpContent = Encoding.UTF8.GetBytes(jsonMessage);

                    if (!isInitialized)
                    {
                        // If it's a new conversation, give the server some time to warm-up...:
                        await Task.Delay(2000);
                    }

                    // The body is written and the stream closed before GetResponseAsync, which
                    // sends the request and waits for the reply.
                    using (var stream = await request.GetRequestStreamAsync())
                    {
                        stream.Write(httpContent, 0, httpContent.Length);
                        stream.Close();
                    }

                    var response = await request.GetResponseAsync();

                    string immediateResults;

                    using (var httpWebResponse = (HttpWebResponse)response)
                    {
                        using (var stream = httpWebResponse.GetResponseStream())
                        {
                            using (var sr = new StreamReader(stream))
                            {
                                immediateResults = await sr.ReadToEndAsync();
                                sr.Close();
                            }

                            stream.Close();
                        }

                        httpWebResponse.Close();
                    }

                    return immediateResults;
                }
            }
            catch (Exception)
            {
                // Cancellation lands here too: the registered Abort makes the pending request call
                // throw.
                return null;
            }
        }
    }
}

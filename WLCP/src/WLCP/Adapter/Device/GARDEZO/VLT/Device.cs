/*
 * Adapts one drive connection to the application's generic device interface. It reads and writes
 * drive parameters by number through the connection's variable service, builds menus from the
 * connection's data model, drives the wizard, reads fault logs and compares firmware versions.
 * Most public methods wrap blocking connection calls in a long-running task on the default
 * scheduler. Backups read each setup in one batched request and put that setup's parameter 13
 * first. Restores switch the data model into restore mode, write every other parameter cell by
 * cell, and only then write a setup's link into parameter 12 from that stored parameter 13. Mode
 * and edit-setup reads also use state inherited from the base class, such as PreviousMode and
 * ActiveSetup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GARDEZO.API.Common;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP.Control;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.XmlParser;
using DeviceMode = WLCP.Core.Device.DeviceMode;
using MenuType = WLCP.Core.Device.MenuType;
using ControlState = GARDEZO.Core.Device.Control.ControlState;
using IWizardStartStopResult = WLCP.Core.Device.IWizardStartStopResult;

// ReSharper disable once CheckNamespace
namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    /// <summary>
    /// Device implementation whose backups carry the device type "VLT". Most members turn one
    /// request into a fixed set of parameter numbers, read them through the inherited Connection,
    /// and wrap the results with the XML parser for display text.
    /// </summary>
    public class Device : Base.Device
    {
        /// <summary>
        /// Stored in backup metadata as device_type and checked by CheckBackupCompatibility, so a
        /// backup is restored only when its device_type equals this value.
        /// </summary>
        private const string DeviceType = "VLT";
        /// <summary>
        /// ArePasswordsEqualAsync compares the text of parameter 3092 with this constant, and it
        /// reports true only on an exact match.
        /// </summary>
        private const string DefaultPassword = "<default-password>";

        /// <summary>
        /// Holds the logger passed to the constructor. The class logs through this field and also
        /// through the inherited Logger property.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Passed into every wrapper built here, such as groups, parameters, alarms and wizard
        /// results, and used directly to turn text ids into display strings.
        /// </summary>
        private readonly IXmlParser _xmlParser;

        /// <summary>
        /// The parameter the log messages call 0-15, in the same digit-only form that
        /// FindParameterAsync produces from "0-15". GetActiveSetupAsync reads it, and
        /// CreateParameterBackupAsync uses it to decide which backed-up setup is flagged active.
        /// </summary>
        private const ushort ActiveSetupParameter = 15;

        /// <summary>
        /// How often a restore tries to write a setup's link (parameter 12) before it gives up on it.
        /// </summary>
        private const int LinkedSetupWriteAttempts = 3;
        
        /// <summary>
        /// Passes every argument to the base class and keeps its own references to the logger and
        /// the parser for the members below.
        /// </summary>
        public Device(global::GARDEZO.Core.Drive.IDrive connection, ILogger logger, IXmlParser parser, IContainer container = null) : base(connection, logger, parser, container)
        {
            _logger = logger;
            _xmlParser = parser;
        }

        /// <summary>
        /// Newest known drive firmware for each drive type. GetLatestDriveVersionAsync returns
        /// these, and IsDriveVersionIncompatible treats any lower firmware as incompatible. FC301
        /// and FC302 share the FC30x value.
        /// </summary>
        private readonly Version latestFc102Version = new Version("5.40");
        private readonly Version latestFc103Version = new Version("2.40");
        private readonly Version latestFc202Version = new Version("3.40");
        private readonly Version latestFc30xVersion = new Version("8.30");
        /// <summary>
        /// Compared with the last whitespace-separated token of parameter 1548 in
        /// IsLCPVersionIncompatibleAsync.
        /// </summary>
        private readonly Version latestLCPFirmwareVersion = new Version("1.9");

        #region General

        /// <summary>
        /// A remembered PreviousMode wins over the live control state, but the reference site can
        /// still flip it: Local with site "1" becomes LocalHandOn, LocalHandOn with site "2"
        /// becomes Local, and every other remembered mode is returned unchanged. Any exception,
        /// including one from GetReferenceSite, yields Undefined.
        /// </summary>
        public override async Task<DeviceMode> GetDeviceModeAsync(CancellationToken token)
        {
            // LongRunning with TaskScheduler.Default gives the blocking drive calls their own
            // task, outside the caller's context. Most methods below repeat this pattern.
            return await Task.Factory.StartNew(() =>
            {
                DeviceMode deviceMode;
                try
                {
                    // Read before any branch because both the remembered-mode path and the
                    // control-state path compare it with "1" and "2". If it returns null, Equals
                    // throws and the catch turns the result into Undefined.
                    string referenceSite = GetReferenceSite();

                    if (PreviousMode.HasValue)
                    {
                        deviceMode = PreviousMode.Value;

                        switch (deviceMode)
                        {
                            case DeviceMode.Local:
                                if (referenceSite.Equals("1"))
                                {
                                    deviceMode = DeviceMode.LocalHandOn;
                                }
                                else
                                {
                                    deviceMode = PreviousMode.Value;
                                }
                                break;

                            case DeviceMode.LocalHandOn:
                                if (referenceSite.Equals("2"))
                                {
                                    deviceMode = DeviceMode.Local;
                                }
                                else
                                {
                                    deviceMode = PreviousMode.Value;
                                }
                                break;
                            default:
                                deviceMode = PreviousMode.Value;
                                break;
                        }
                        return deviceMode;
                    }
                    // Without a remembered mode the mode comes from the control state, refined by
                    // the reference site; HandOn maps to LocalHandOn unless the site is
                    // "2".
                    switch (Connection.DeviceControl.GetStatus().ControlState)
                    {
                        case ControlState.Off:
                            if (referenceSite.Equals("1"))
                            {
                                deviceMode = DeviceMode.LocalHandOn;
                            }
                            else
                            {
                                deviceMode = DeviceMode.Local;
                            }
                            break;

                        case ControlState.HandOn:
                            if (referenceSite.Equals("2"))
                            {
                                deviceMode = DeviceMode.Local;
                            }
                            else
                            {
                                deviceMode = DeviceMode.LocalHandOn;
                            }
                            break;

                        // AutoOn always maps to Remote, whatever the reference site says.
                        case ControlState.AutoOn:
                            deviceMode = DeviceMode.Remote;
                            break;

                        // Every control state other than Off, HandOn and AutoOn is reported as
                        // Undefined.
                        default:
                            deviceMode = DeviceMode.Undefined;
                            break;
                    }
                }
                catch (Exception)
                {
                    deviceMode = DeviceMode.Undefined;
                }

                return deviceMode;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// The label mapping ignores the reference site, so HandOn always gives LocalHandOn
        /// here.
        /// </summary>
        public override async Task<DeviceMode> GetDeviceModeLabelAsync(CancellationToken token)
        {
            // Unlike GetDeviceModeAsync, a remembered PreviousModeLabel is returned as is, with no
            // reference-site check. A failed status read gives Undefined.
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    if (PreviousModeLabel.HasValue)
                    {
                        return PreviousModeLabel.Value;
                    }
                    switch (Connection.DeviceControl.GetStatus().ControlState)
                    {
                        case ControlState.Off:
                            return DeviceMode.Local;
                        case ControlState.HandOn:
                            return DeviceMode.LocalHandOn;
                        case ControlState.AutoOn:
                            return DeviceMode.Remote;
                        default:
                            return DeviceMode.Undefined;
                    }
                }
                catch (Exception)
                {
                    return DeviceMode.Undefined;
                }

            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Chooses the parameter that holds a mode's button setting: Local reads 40, Remote reads
        /// 41 and LocalHandOn reads 42. Any other mode leaves the number at 0 and returns an empty
        /// string without a drive call. A failed read is logged and also gives an empty string, so
        /// the two cases look the same to callers.
        /// </summary>
        public override async Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token)
        {
            ushort parameter = 0;

            switch (mode)
            {
                case DeviceMode.Local:
                    parameter = 40;
                    break;

                case DeviceMode.Remote:
                    parameter = 41;
                    break;

                case DeviceMode.LocalHandOn:
                    parameter = 42;
                    break;
            }

            if (parameter != 0)
            {
                return await Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Reads element 0 of the chosen parameter and returns its text form.
                        return Connection.VariableService.GetVariableValue(new DeviceReference(parameter), 0, null).Value.ValueAsString;
                    }
                    catch (Exception)
                    {
                        Logger.Error("Error fetching mode button setup");
                        return "";
                    }
                }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            }

            return "";
        }

        #endregion General

        #region Menu

        /// <summary>
        /// Normal maps to the drive's Quick root menu and Extended to its Main root menu; any other
        /// value throws before a drive call. Only root entries that are visible submenus become
        /// groups, so parameters placed directly at the root are not returned.
        /// </summary>
        public override async Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                IList<IDeviceParameterGroup> menuItems = new List<IDeviceParameterGroup>();

                IList<IMenuElement> elements;

                switch (menuType)
                {
                    case MenuType.Normal:
                        elements = Connection.DataModel.GetRootMenu(global::GARDEZO.Core.Drive.Data.MenuType.Quick);
                        break;

                    case MenuType.Extended:
                        elements = Connection.DataModel.GetRootMenu(global::GARDEZO.Core.Drive.Data.MenuType.Main);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(menuType), menuType, null);
                }

                // Checked once, after the root read. Cancellation here ends the task before any
                // wrapper objects are built.
                token.ThrowIfCancellationRequested();

                foreach (IMenuElement item in elements)
                {
                    if (item.IsMenu && item.IsVisible)
                    {
                        menuItems.Add(new Base.DeviceParameterGroup(item, _xmlParser));
                    }
                }

                return menuItems;

            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Returns the started task directly instead of awaiting it. The parent must be a
        /// Base.DeviceParameterGroup, because its Element is passed back to the data model. Visible
        /// submenus are wrapped as they are met, while visible parameters are gathered and fetched
        /// afterwards in one GetMenuItems call. As a result, every submenu comes before every
        /// parameter in the output, whatever their order in the drive's menu. A null menu gives an
        /// empty list.
        /// </summary>
        public override Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return Task.Factory.StartNew(() =>
            {
                IList<IDeviceMenuItem> menuItems = new List<IDeviceMenuItem>();

                IList<IMenuElement> menuItemTemp = Connection.DataModel.GetMenu(((Base.DeviceParameterGroup)parent).Element);

                token.ThrowIfCancellationRequested();

                if (menuItemTemp != null)
                {
                    IList<IMenuElement> elementList = new List<IMenuElement>();

                    foreach (IMenuElement item in menuItemTemp)
                    {
                        if (item.IsVisible)
                        {
                            if (item.IsMenu)
                            {
                                menuItems.Add(new Base.DeviceMenuItem(new Base.DeviceParameterGroup(item, _xmlParser, parent)));
                            }
                            else
                            {
                                elementList.Add(item);
                            }
                        }
                    }
                    // The batched fetch is skipped when the menu held only submenus or hidden
                    // entries.
                    if (elementList.Count > 0)
                    {
                        IList<IMenuItem> menuItemList = Connection.DataModel.GetMenuItems(elementList);

                        token.ThrowIfCancellationRequested();

                        foreach (IMenuItem item in menuItemList)
                        {
                            // Items the data model could not resolve come back as null and are
                            // left out.
                            if (item != null)
                            {
                                menuItems.Add(new Base.DeviceMenuItem(new DeviceParameter(item, _xmlParser)));
                            }
                        }
                    }
                }
                return menuItems;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        #endregion Menu

        #region DeviceParameter

        /// <summary>
        /// Synchronous form of GetParameterValueAsync. It reads element 0 of the parameter's
        /// reference and formats it through Base.DeviceParameterValue using the item's text. Any
        /// exception is caught and logged, and then CheckConnectionState runs and the method
        /// returns null.
        /// </summary>
        protected override string GetParameterValue(IDeviceParameter parameter)
        {
            try
            {
                global::GARDEZO.Core.Common.Reference.IReference reference = ((DeviceParameter)parameter).Item.Reference;
                global::GARDEZO.Core.Common.Return.IServiceReturn<IVariableValue> returnService = Connection.VariableService.GetVariableValue(reference, 0, null);
                global::GARDEZO.Core.Drive.Data.IMenuItem item = ((DeviceParameter)parameter).Item;
                return new Base.DeviceParameterValue(item, returnService.Value, parameter.Type, item.Text, _xmlParser).ValueAsString;
            }
            catch (Exception exc)
            {
                _logger.ErrorWithFormat("Timeout at GetParameterValue", exc);
                CheckConnectionState();
                return null;
            }
        }


        /// <summary>
        /// Accepts a parameter number with or without hyphens: "15-51" becomes "1551" and parses as
        /// ushort 1551. Text that does not parse as a whole number from 0 to 65535 throws
        /// ArgumentException inside the task, and that exception faults the returned task. Only
        /// TimeoutException is caught; in that case the error is logged, CheckConnectionState runs
        /// and null is returned.
        /// </summary>
        public override async Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                IDeviceParameter returnParameter = null;

                try
                {
                    if (searchCriteria.Contains("-"))
                    {
                        searchCriteria = searchCriteria.Replace("-", "");
                    }

                    if (!ushort.TryParse(searchCriteria, out ushort searchCriteriaAsUshort))
                    {
                        throw new ArgumentException(nameof(searchCriteria));
                    }

                    IList<IMenuItem> menuItems = Connection.DataModel.GetMenuItems(new List<global::GARDEZO.Core.Common.Reference.IReference>
                    {
                        new DeviceReference(searchCriteriaAsUshort)
                    });

                    // An empty reply or a null first item means the number did not resolve to a
                    // menu item, and the result stays null.
                    if (menuItems.Count > 0 && menuItems[0] is not null)
                    {
                        returnParameter = new DeviceParameter(menuItems[0], _xmlParser);
                    }

                    return returnParameter;
                }
                catch (TimeoutException exc)
                {
                    _logger.ErrorWithFormat("Timeout at FindParameterAsync", exc);
                    CheckConnectionState();
                    return returnParameter;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }


        /// <summary>
        /// Returns the visible non-menu entries of the parent group as parameters, fetched in one
        /// GetMenuItems call; submenus are left out. A null menu gives an empty list. The parent
        /// must be a Base.DeviceParameterGroup.
        /// </summary>
        public override async Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                IList<IDeviceParameter> deviceParameters = new List<IDeviceParameter>();

                IList<IMenuElement> tempMenuItems = Connection.DataModel.GetMenu(((Base.DeviceParameterGroup)parent).Element);

                if (tempMenuItems != null)
                {
                    List<IMenuElement> menuItems = tempMenuItems
                        .Where(menuElement => !menuElement.IsMenu && menuElement.IsVisible)
                        .ToList();

                    foreach (IMenuItem item in Connection.DataModel.GetMenuItems(menuItems))
                    {
                        deviceParameters.Add(new DeviceParameter(item, _xmlParser));
                    }
                }
                return deviceParameters;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Reads all values in one GetVariableValues call and pairs result i with parameters[i], so
        /// the reply must keep the request order. Every parameter must be a DeviceParameter. The
        /// loop runs over the returned count, so a shorter reply yields fewer values than were
        /// requested.
        /// </summary>
        public override async Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                 List<global::GARDEZO.Core.Common.Reference.IReference> references = parameters
                 .Select(deviceParameter => ((DeviceParameter)deviceParameter).Item.Reference).ToList();

                global::GARDEZO.Core.Common.Return.IServiceReturn<IList<IVariableValue>> returnService = Connection.VariableService.GetVariableValues(references);
                List<IDeviceParameterValue> deviceParameterValues = new List<IDeviceParameterValue>();
                for (int i = 0; i < returnService.Value.Count; i++)
                {
                    global::GARDEZO.Core.Drive.Data.IMenuItem item = ((DeviceParameter)parameters[i]).Item;
                    var variableValue = returnService.Value[i];
                    deviceParameterValues.Add(new Base.DeviceParameterValue(item, variableValue, parameters[i].Type, item.Text, _xmlParser));
                }
                return deviceParameterValues;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Performs the same read and formatting as GetParameterValue, but nothing is caught, so
        /// any exception faults the returned task.
        /// </summary>
        public override async Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                global::GARDEZO.Core.Common.Reference.IReference reference = ((DeviceParameter)parameter).Item.Reference;
                global::GARDEZO.Core.Common.Return.IServiceReturn<IVariableValue> returnService = Connection.VariableService.GetVariableValue(reference, 0, null);
                global::GARDEZO.Core.Drive.Data.IMenuItem item = ((DeviceParameter)parameter).Item;
                return new Base.DeviceParameterValue(item, returnService.Value, parameter.Type, item.Text, _xmlParser).ValueAsString;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// When both parameter and parameterValue are given, parameter wins. Its item's current
        /// value is wrapped only to supply the data type, format, reference and index. Otherwise
        /// parameterValue must be a Base.DeviceParameterValue. Only the first value argument that
        /// is set is used, checked in the order string, binary, date-time, time span. The result is
        /// the error code of the write, or -1 when there is nothing to write. The task takes no
        /// cancellation token.
        /// </summary>
        public override async Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null, byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null)
        {
            Base.DeviceParameterValue value;

            if (parameter is not null)
            {
                var deviceParameter = parameter as DeviceParameter;
                value = new Base.DeviceParameterValue(deviceParameter.Item, deviceParameter.Item.Value, parameter.Type, deviceParameter.Item.Text, _xmlParser);
            }
            else if (parameterValue is not null)
            {
                value = parameterValue as Base.DeviceParameterValue;
            }
            else
            {
                return -1;
            }

            return await Task.Factory.StartNew(() =>
            {
                IVariableValue variableValue;

                if (valueAsString is not null)
                {
                    // Only string-typed items whose format is neither HEX nor BIN get a size,
                    // equal to the UTF-8 byte count: "abc" gives 3 and "é" gives 2. Every other
                    // case passes 0.
                    int size = 0;

                    if (value.MenuItem.ValueType == MenuItemValueType.String && value.MenuItem.Format != "HEX" && value.MenuItem.Format != "BIN")
                    {
                        size = Encoding.UTF8.GetBytes(valueAsString).Length;
                    }
                    variableValue = Connection.VariableService.CreateVariableValue(value.MenuItem.DataType, null, 0, size, value.MenuItem.Format, null);
                    variableValue.ValueAsString = valueAsString;
                }
                else if (valueAsBinary is not null)
                {
                    // Binary input passes its own length as the size and no format.
                    variableValue = Connection.VariableService.CreateVariableValue(value.MenuItem.DataType, null, 0, valueAsBinary.Length, null, null);
                    variableValue.ValueAsBinary = valueAsBinary;
                }
                else if (valueAsDateTime != null)
                {
                    variableValue = Connection.VariableService.CreateVariableValue(value.MenuItem.DataType, null, 0, 0, null, null);
                    variableValue.ValueAsDateTime = valueAsDateTime;
                }
                else if (valueAsTimeSpan != null)
                {
                    variableValue = Connection.VariableService.CreateVariableValue(value.MenuItem.DataType, null, 0, 0, null, null);
                    variableValue.ValueAsTimeSpan = valueAsTimeSpan;
                }
                else
                {
                    return -1;
                }

                // Raised before the write is sent and regardless of how the write turns out, so
                // listeners are notified even when the drive rejects the value.
                RaiseParameterChanged();

                // Writes to the item's parameter number at value.Index and returns the service's
                // error code rather than a success flag.
                return Connection.VariableService.SetVariableValue(
                    new DeviceReference(
                    value.MenuItem.Reference.ParameterOrMenuNumber, value.Index),
                    variableValue).ErrorCode;

            }, TaskCreationOptions.LongRunning);
        }

        #endregion DeviceParameter

        #region login

        /// <summary>
        /// True only when parameter 3092 reads exactly DefaultPassword. A failed read is logged and
        /// returns false, the same result as a password that was changed.
        /// </summary>
        public override async Task<bool> ArePasswordsEqualAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    return Connection.VariableService.GetVariableValue(new DeviceReference((ushort)3092), 0, null).Value.ValueAsString == DefaultPassword;
                }
                catch (Exception)
                {
                    Logger.Error("Error fetching wifi password");
                    return false;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        /// <summary>
        /// Writes the new password to parameter 3092 as raw UTF-8 bytes with data type 3, sized to
        /// the byte count; for example, an 8-character ASCII password gives 8 bytes. Returns the
        /// write's Ok flag. Any exception is logged and gives false.
        /// </summary>
        public override async Task<bool> ChangeInitialPasswordAsync(string newPassword, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    ushort dataType = 3;
                    byte[] array_for_text = Encoding.UTF8.GetBytes(newPassword);
                    IVariableValue value = Connection.VariableService.CreateVariableValue(dataType, null, 0, array_for_text.Length, null, null);
                    value.ValueAsBinary = array_for_text;
                    return Connection.VariableService.SetVariableValue(new DeviceReference((ushort)3092), value).Ok;
                }
                catch (Exception)
                {
                    Logger.Error("Error changing wifi password");
                    return false;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        #endregion

        #region Status

        /// <summary>
        /// Performs a two-step lookup. Parameters 20 to 24 each hold the number of another
        /// parameter, and those numbers are resolved to menu items in one call. An unresolved slot
        /// is kept as a null entry, so that when every step succeeds, position i still matches slot
        /// 20 + i. On a timeout, CheckConnectionState also runs. After any error, whatever was
        /// added before it is returned.
        /// </summary>
        public override IList<IDeviceParameter> GetStatusParameters()
        {
            IList<IDeviceParameter> parameters = new List<IDeviceParameter>();

            try
            {
                IList<IVariableValue> iVariableValues = Connection.VariableService.GetVariableValues(new List<global::GARDEZO.Core.Common.Reference.IReference>
                {
                    new DeviceReference((ushort)20),
                    new DeviceReference((ushort)21),
                    new DeviceReference((ushort)22),
                    new DeviceReference((ushort)23),
                    new DeviceReference((ushort)24)
                }).Value;

                // ValueAsDouble is cast straight to ushort, so any fraction is dropped: a slot
                // reading 1617.9 becomes reference 1617.
                List<global::GARDEZO.Core.Common.Reference.IReference> references =
                    iVariableValues.Select(statusParameter => new DeviceReference((ushort)statusParameter.ValueAsDouble)).Cast<global::GARDEZO.Core.Common.Reference.IReference>().ToList();

                foreach (global::GARDEZO.Core.Drive.Data.IMenuItem item in Connection.DataModel.GetMenuItems(references))
                {
                    if (item is not null)
                    {
                        parameters.Add(new DeviceParameter(item, _xmlParser));
                    }
                    else
                    {
                        parameters.Add(null);
                    }
                }
            }
            catch (TimeoutException exc)
            {
                _logger.ErrorWithFormat("Timeout when fetching status parameters", exc);
                CheckConnectionState();
            }
            catch (Exception exc)
            {
                _logger.Error("Error fetching status parameters", exc);
            }

            return parameters;
        }

        /// <summary>
        /// Builds one line from the device infos. All entries of type 159 come first, then type
        /// 160, then type 161; each value is translated by id through the XML parser, and the later
        /// two are each prefixed with a space. A type with no entries adds nothing. A timeout also
        /// triggers CheckConnectionState, and any failure returns an empty string.
        /// </summary>
        public override string GetStatusMessage()
        {
            try
            {
                string statusMessage = string.Empty;

                IList<IDeviceInfo> deviceInfos = Connection.DeviceInfo.GetAllInfos();

                statusMessage = deviceInfos
                    .Where(info => (int)info.Type == 159)
                    .Aggregate(statusMessage, (current, info) => current + _xmlParser.GetValueById(info.Value));
                statusMessage = deviceInfos
                    .Where(info => (int)info.Type == 160)
                    .Aggregate(statusMessage, (current, info) => current + (" " + _xmlParser.GetValueById(info.Value)));
                statusMessage = deviceInfos
                    .Where(info => (int)info.Type == 161)
                    .Aggregate(statusMessage, (current, info) => current + (" " + _xmlParser.GetValueById(info.Value)));

                _logger.Debug(statusMessage);

                return statusMessage;
            }
            catch (TimeoutException exc)
            {
                _logger.ErrorWithFormat("Timeout when fetching status message", exc);
                CheckConnectionState();
                return string.Empty;
            }
            catch (Exception exc)
            {
                _logger.Error(exc);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns parameter 15 as text, or an empty string after logging on any error.
        /// </summary>
        public override async Task<string> GetActiveSetupAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                {
                    try
                    {
                        return Connection.VariableService.GetVariableValue(new DeviceReference(ActiveSetupParameter), 0, null).Value.ValueAsString;
                    }
                    catch (Exception exc)
                    {
                        _logger.Error("Could not fetch active setup from parameter 0-15", exc);
                        return "";
                    }
                }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Looks up parameter 0-14 through FindParameterAsync and reduces its value with
        /// ParseEditSetup. An unknown parameter gives an empty string, and so does any exception,
        /// which is logged first.
        /// </summary>
        public override async Task<string> GetEditSetupAsync(CancellationToken token)
        {
            try
            {
                IDeviceParameter parameter = await FindParameterAsync("0-14", token);
                if (parameter is null)
                {
                    return string.Empty;
                }
                else
                {
                    return ParseEditSetup(parameter.Value.ValueAsString);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Could not fetch edit setup from parameter 0-14", exc);
                return "";
            }
        }

        /// <summary>
        /// Resolves parameter 15-51 through FindParameterAsync and returns the text of its value.
        /// </summary>
        public override async Task<string> GetDriveSerialAsync(CancellationToken token)
        {
            IDeviceParameter parameter = await FindParameterAsync("15-51", token);

            return parameter.Value.ValueAsString;
        }

        #endregion Status

        #region Jobs

        /// <summary>
        /// Collects nine metadata entries: the given name, DeviceType, the local time, the fixed
        /// version "1.2", a software id, and the text of parameters 1541, 1542, 1543 and 1540. A
        /// read that returns null, or a null value, gives an empty string. The task takes no
        /// cancellation token, and exceptions from the reads fault it.
        /// </summary>
        public override async Task<IList<MetaData>> CreateBackupMetadataAsync(string name)
        {
            return await Task<IList<MetaData>>.Factory.StartNew(()=>
                {
                    var productCode = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1541), 0, null);
                    var productSerialNumber = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1542), 0, null);
                    var powerCard = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1543), 0, null);
                    var application = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1540), 0, null);

                    var softwareId = "";
                    // Builds the software id from elements 0 to 3 of parameter 1560, joined by
                    // ";". Elements 0 and 1 lose their third character through Remove(2, 1), and
                    // elements 2 and 3 lose their fourth through Remove(3, 1); for example,
                    // "12x34" becomes "1234" under Remove(2, 1). A separator is added only once
                    // the id is non-empty, so an empty first piece produces no leading ";".
                    for (byte i = 0; i < 4; i++)
                    {
                        var variableValue = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1560, i), 0, null);
                        if (softwareId.Length == 0)
                        {
                            softwareId = i == 0 || i == 1 ? variableValue?.Value?.ValueAsString.Remove(2, 1) ?? "" : variableValue?.Value?.ValueAsString.Remove(3, 1) ?? "";
                        }
                        else
                        {
                            softwareId += ";" + (i == 0 || i == 1 ? variableValue?.Value?.ValueAsString.Remove(2, 1) ?? "" : variableValue?.Value?.ValueAsString.Remove(3, 1) ?? "");
                        }
                    }
                    
                    // DateTime.Now.ToString() records local time in the current culture's default
                    // format.
                    return new List<MetaData>
                    {
                        new MetaData { Type = MetaDataType.name, Value = name },
                        new MetaData { Type = MetaDataType.device_type, Value = DeviceType },
                        new MetaData { Type = MetaDataType.timestamp, Value = DateTime.Now.ToString() },
                        new MetaData { Type = MetaDataType.version, Value = "1.2" },
                        new MetaData { Type = MetaDataType.software_id, Value = softwareId },
                        new MetaData { Type = MetaDataType.product_code, Value = productCode?.Value?.ValueAsString ?? "" },
                        new MetaData { Type = MetaDataType.product_serial_number, Value = productSerialNumber?.Value?.ValueAsString ?? "" },
                        new MetaData { Type = MetaDataType.power_card, Value = powerCard?.Value?.ValueAsString ?? "" },
                        new MetaData { Type = MetaDataType.application, Value = application?.Value?.ValueAsString ?? "" }
                    };
                });
        }

        /// <summary>
        /// Reads the restore list once. Active reads setup number 0 and marks it active. All reads
        /// setups 1 to 4 and marks the one whose number matches parameter 15. Any other value reads
        /// just that one setup. A null result means cancellation; an empty ParameterBackup means a
        /// setup read failed. Each CreateSetupBackup task is waited on with .Result inside this
        /// task.
        /// </summary>
        public override async Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token)
        {
            return await Task<ParameterBackup>.Factory.StartNew(() =>
            {
                try
                {
                    ParameterBackup parameterBackup = new ParameterBackup
                    {
                        Setups = new List<ParameterBackupSetup>()
                    };

                    // Checked before the restore list is read, so a token that is already
                    // cancelled returns null without any drive call.
                    if (token.IsCancellationRequested) return null;

                    var references = Connection.DataModel.GetParameterRestoreList();

                    if (setupToBackup is ParameterSetup.Active)
                    {
                        // Setup number 0 is always marked active on this path, without consulting
                        // parameter 15.
                        ParameterBackupSetup activeSetup = CreateSetupBackup(token, 0, references, true).Result;

                        // Null here comes from a cancellation check inside CreateSetupBackup.
                        if (activeSetup == null)
                            return null;

                        // A setup without Parameters comes from CreateSetupBackup's error path. It
                        // is reported as an empty backup rather than as null.
                        if (activeSetup.Parameters == null)
                        {
                            return new ParameterBackup();
                        }

                        parameterBackup.Setups.Add(activeSetup);
                        return parameterBackup;
                    }

                    // Stays 0 when parameter 15 cannot be read, so no setup from 1 to 4 is flagged
                    // active in that case.
                    var currentActiveSetup = 0;
                    var currentSetupResult = Connection.VariableService.GetVariableValue(new DeviceReference(ActiveSetupParameter), 0, null);
                    if (currentSetupResult.Ok)
                        currentActiveSetup = (int)currentSetupResult.Value.ValueAsDouble;
                    
                    if (setupToBackup is ParameterSetup.All)
                    {
                        // Because setups 2 to 4 are read with the reduced list, a backup of all
                        // setups holds the common parameters only under setup 1, and restoring
                        // setup 1 is what writes them back.
                        for (byte i = 1; i <= 4; i++)
                        {
                            ParameterBackupSetup setup = CreateSetupBackup(token, i, references, i == currentActiveSetup).Result;

                            if (setup == null)
                                return null;

                            if (setup.Parameters == null)
                            {
                                return new ParameterBackup();
                            }

                            parameterBackup.Setups.Add(setup);

                            // Remove common. It is needed only to read from setup 1.
                            if (i == 1)
                            {
                                references = RemoveCommon(references);
                            }
                        }
                    }
                    else
                    {
                        // The enum's numeric value becomes the setup number, and that setup is
                        // flagged active when it equals the value read from parameter 15.
                        byte setupNumber = (byte) setupToBackup;
                        ParameterBackupSetup setup = CreateSetupBackup(token, setupNumber, references, setupNumber == currentActiveSetup).Result;

                        if (setup == null)
                            return null;

                        if (setup.Parameters == null)
                        {
                            return new ParameterBackup();
                        }

                        parameterBackup.Setups.Add(setup);
                    }

                    return parameterBackup;
                } catch (OperationCanceledException)
            {
                    _logger.Debug("CreateParameterBackupAsync was cancelled");
                    return null;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Each restore-list entry becomes a reference into the given setup, and all of them are
        /// read in one batch. Parameter 13 of the same setup is read separately and always stored
        /// first, one cell per element; RestoreLinkedSetupParameter depends on this because it
        /// looks only at Parameters[0]. Returns null on cancellation. Any exception is logged and
        /// returned as a new ParameterBackupSetup that this method has not filled; callers detect
        /// it by its null Parameters.
        /// </summary>
        private Task<ParameterBackupSetup> CreateSetupBackup(CancellationToken token, byte number, IList<IRestoreReference> idList, bool active)
        {
            return Task<ParameterBackupSetup>.Factory.StartNew(() =>
            {
                try
                {
                    ParameterBackupSetup setup = new ParameterBackupSetup
                    {
                        Number = number,
                        Active = active,
                        Parameters = new List<Parameter>()
                    };

                    var references = idList.Select(id => new DeviceReference(id.ParameterOrMenuNumber, 0, number, 0, true)).Cast<global::GARDEZO.Core.Common.Reference.IReference>().ToList();

                    if (token.IsCancellationRequested) return null;

                    // Results are matched to requests by position in the loop below, and idList[i]
                    // supplies the restore options stored for references[i].
                    IList<IVariableValue> readResult = Connection.VariableService.GetVariableValues(references).Value;

                    global::GARDEZO.Core.Common.Return.IServiceReturn<IVariableValue> editSetup = Connection.VariableService.GetVariableValue(new DeviceReference(13, 0, number, 0, true), 0, null);

                    if (token.IsCancellationRequested) return null;

                    Parameter edit = new Parameter
                    {
                        Id = "13",
                        Options = 0,
                        DataType = editSetup.Value.DataType,
                        Cells = new List<ParameterCell>()
                    };

                    // Cells are numbered from 0 in element order. Restore later reads the cell
                    // whose position equals the target setup.
                    for (byte i = 0; i < editSetup.Value.Count; i++)
                    {
                        ParameterCell cell = new ParameterCell
                        {
                            Value = editSetup.Value[i].ValueAsBinary,
                            Number = i,
                            FormattedValue = editSetup.Value[i].ValueAsString
                        };
                        edit.Cells.Add(cell);
                    }

                    setup.Parameters.Add(edit);

                    for (int i = 0; i < references.Count; i++)
                    {
                        if (token.IsCancellationRequested)
                            return null;
                        // Null results are skipped, so a parameter the drive did not return is
                        // missing from the backup rather than stored empty.
                        if (readResult[i] != null)
                        {
                            var variable = readResult[i];
                            Parameter parameter = new Parameter
                            {
                                Id = references[i].ParameterOrMenuNumber.ToString(),
                                Options = (uint)idList[i].Options,
                                DataType = variable.DataType,
                                Cells = new List<ParameterCell>(1)
                            };

                            // Array values store one cell per element. The formatted text is
                            // requested with "." for data type 10 and with null otherwise. If
                            // formatting throws, the cell keeps its raw bytes and only
                            // FormattedValue stays unset.
                            if (variable.Count > 0)
                            {
                                for (byte cell = 0; cell < variable.Count; cell++)
                                {
                                    if (token.IsCancellationRequested)
                                        return null;
                                    ParameterCell parameterCell = new ParameterCell
                                    {
                                        Value = variable[cell].ValueAsBinary,
                                        Number = cell
                                    };
                                    try
                                    {
                                        parameterCell.FormattedValue = variable[cell].GetFormattedValue(variable[cell].DataType == 10 ? "." : null);
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.DebugWithFormat("Failed to store formatted value of parameter {0} cell {1}, exc: {2}", parameter.Id, cell, exc.Message);
                                    }

                                    parameter.Cells.Add(parameterCell);
                                }
                            }
                            else
                            {
                                // A scalar with data type 68 is logged as a warning and left out
                                // of the backup entirely.
                                if (variable.DataType == 68)
                                {
                                    Logger.WarningWithFormat("Parameter number {0} indicated datatype error.", references[i].ParameterOrMenuNumber);
                                    continue;
                                }
                                // A scalar becomes a single cell numbered 0. A formatting error
                                // here is not caught locally; it reaches the outer catch and fails
                                // the whole setup.
                                ParameterCell parameterCell = new ParameterCell
                                {
                                    Value = variable.ValueAsBinary,
                                    FormattedValue = variable.GetFormattedValue(null),
                                    Number = 0
                                };
                                parameter.Cells.Add(parameterCell);
                            }

                            setup.Parameters.Add(parameter);
                        }
                    }
                    return setup;
                }
                catch (Exception exc)
                {
                    _logger.Error("Could not create LCP backup", exc);
                    return new ParameterBackupSetup();
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        #endregion

        #region Wizard

        /// <summary>
        /// Wraps the drive's description of the current wizard page. Exceptions fault the task.
        /// </summary>
        public override async Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew<IWizardPageDescription>(() =>
            {
                return new WizardPageDescription(Connection.WizardService.DescribeWizardPage(), _xmlParser);
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Wraps the drive's start result with the XML parser so its text can be looked up.
        /// </summary>
        public override async Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew<WizardStartStopResult>(() =>
            {
                return new WizardStartStopResult(Connection.WizardService.StartWizard(), _xmlParser);
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Wraps the drive's stop result the same way StartWizardAsync wraps its start result.
        /// </summary>
        public override async Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew<WizardStartStopResult>(() =>
            {
                return new WizardStartStopResult(Connection.WizardService.StopWizard(), _xmlParser);
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Optionally sleeps first, in milliseconds, on the worker thread. A ConfirmationTry page
        /// is answered with the right key; any other page advances with NextWizardScreen. The
        /// result is true only when the returned status has the KeyPressHandled flag; other flags
        /// in the status do not matter.
        /// </summary>
        public override async Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0)
        {
            return await Task.Factory.StartNew(() =>
            {
                if (sleep > 0)
                {
                    Thread.Sleep(sleep);
                }

                KeyPressStatus keyPressStatus;
                if (pageDescription.ScreenType == ScreenType.ConfirmationTry)
                {
                    keyPressStatus = Connection.WizardService.ChangeWizardScreen(Keys.RightKeyboardBit);
                }
                else
                {
                    keyPressStatus = Connection.WizardService.NextWizardScreen();
                }

                _logger.InfoWithFormat("ChangeWizardScreen result: {0}", keyPressStatus.ToString());

                if (!keyPressStatus.HasFlag(KeyPressStatus.KeyPressHandled))
                {
                    return false;
                }
                return true;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Uses the same success rule as ChangeWizardScreenAsync: true only when KeyPressHandled is
        /// set in the returned status.
        /// </summary>
        public override async Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                KeyPressStatus keyPressStatus = Connection.WizardService.PreviousWizardScreen();

                _logger.InfoWithFormat("ChangeWizardToPreviousScreen result: {0}", keyPressStatus.ToString());

                if (!keyPressStatus.HasFlag(KeyPressStatus.KeyPressHandled))
                {
                    return false;
                }
                return true;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// The starting value shown in the log line is read from wizard parameter 1, whichever
        /// parameterIndex is then changed. Only the array path forwards arrayIndex; the plain path
        /// uses the overload without it. Both paths return the change result's Ok flag.
        /// </summary>
        public override async Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false)
        {
            return await Task.Factory.StartNew(() =>
            {
                IWizardParameterValue initialValue = Connection.WizardService.ReadWizardParameterValue(1);

                if (isArrayParameter)
                {
                    IWizardParameterValue newValue = Connection.WizardService.ChangeWizardParameterValue(value, parameterIndex, arrayIndex);

                    _logger.InfoWithFormat("Changed Wizard parameter value from {0} to {1}", initialValue.Value, newValue.Value);

                    return newValue.Ok;
                }
                else
                {
                    IWizardParameterValue newValue = Connection.WizardService.ChangeWizardParameterValue(value, parameterIndex);

                    _logger.InfoWithFormat("Changed Wizard parameter value from {0} to {1}", initialValue.Value, newValue.Value);

                    return newValue.Ok;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
        
        /// <summary>
        /// Posts the JSON text as UTF-8 to the chatbot URL and returns the response body.
        /// Cancelling the token aborts the request through the registration, which stays active
        /// until the body has been read. When isInitialized is false, the method waits 2000 ms
        /// before opening the request stream. Any exception, including the one caused by an abort,
        /// returns null.
        /// </summary>
        public override async Task<string> SendChatBotMessageAsync(string jsonMessage, bool isInitialized, CancellationToken token)
        {
            Uri uri = new Uri(string.Format(WLCP.Core.Connection.ChatbotServer.Url, string.Empty));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(WLCP.Core.Connection.ChatbotServer.Url);
            try
            {
                using (CancellationTokenRegistration cancellationTokenRegistration = token.Register(request.Abort))
                {
                    request.Method = "POST";
                    request.ContentType = "application/json; charset=UTF-8";
                    request.Accept = "application/json";
                    byte[] jsonBytes = Encoding.UTF8.GetBytes(jsonMessage);
                    if(!isInitialized)
                        await Task.Delay(2000);
                    using (var requestStream = await request.GetRequestStreamAsync())
                    {
                        requestStream.Write(jsonBytes, 0, jsonBytes.Length);
                        requestStream.Close();
                    }

                    WebResponse responseWeb = await request.GetResponseAsync();
                    string strJson;

                    using (var response = (HttpWebResponse)responseWeb)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader sr = new StreamReader(stream))
                            {
                                strJson = await sr.ReadToEndAsync();
                                sr.Close();
                            }

                            stream.Close();
                        }

                        response.Close();
                    }
                    return strJson;
                }
            }
            catch (Exception)
            { 
                return null;
            }
        }

        #endregion Wizard

        /// <summary>
        /// Compares the backup's device_type with DeviceType using string.Equals, which is ordinal
        /// and case-sensitive. A mismatch throws InvalidOperationException, which stops the restore
        /// before any parameter is written.
        /// </summary>
        private static void CheckBackupCompatibility(IList<MetaData> metadata)
        {
            var deviceType = metadata.FirstOrDefault((d) => d.Type == MetaDataType.device_type).Value;

            if(!deviceType.Equals(DeviceType))
            {
                throw new InvalidOperationException($"Cannot restore backup from drive type {deviceType} to {DeviceType}!");
            }
        }

        #region Parameter Restore

        /// <summary>
        /// Returns the cells that failed to write, or null when cancelled. All to All needs exactly
        /// four setups: it writes each backed-up setup into the setup with the same number and then
        /// writes the links. Otherwise one source setup is chosen, either the active one or the one
        /// numbered fromSetup. That source is written into all setups 1 to 4 without link writes,
        /// or into a single target followed by its link. Validation failures throw
        /// InvalidOperationException and fault the task.
        /// </summary>
        public override async Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return null;

            return await Task<IList<ParameterReference>>.Factory.StartNew(() =>
            {
                try
                {
                    // Restore mode is switched on before any write; the finally block switches it
                    // off whether or not the restore was cancelled.
                    Connection.DataModel.StartStopParameterRestore(true);

                    List<ParameterReference> failedParameters = new List<ParameterReference>();

                    // This check runs after restore mode has been switched on, so an incompatible
                    // backup still switches restore mode on before the exception ends the restore.
                    CheckBackupCompatibility(backup.Metadata);

                    if (fromSetup is ParameterSetup.All)
                    {
                        if (toSetup is not ParameterSetup.All)
                        {
                            throw new InvalidOperationException("Restoring all is only possible, when all setups are targeted!");
                        }

                        if (backup.Setups.Count != 4)
                        {
                            throw new InvalidOperationException("Restoring all is only possible, when there is backup of all setups!");
                        }

                        
                        // Parameter values of all four setups are written before any link in
                        // parameter 12 is touched.
                        for (byte currentSetup = 1; currentSetup <= 4; currentSetup++)
                        {
                            failedParameters.AddRange(RestoreParameterSetup(FindSetup(backup, currentSetup), currentSetup, token));
                        }

                        // Collects the setup numbers returned by each link call and passes them to
                        // the next call. A multi-bit link value then skips those numbers when it
                        // picks its target.
                        var processedSetups = new List<int>();
                        for (byte i = 1; i <= 4; i++)
                        {
                            processedSetups.AddRange(RestoreLinkedSetupParameter(FindSetup(backup, i), i, processedSetups, token));
                        }
                        
                        if (token.IsCancellationRequested)
                            return null;

                        return failedParameters;
                    }

                    ParameterBackupSetup source = null;
                    if (fromSetup is ParameterSetup.Active)
                    {
                        source = GetActiveParameterBackupSetup(backup.Setups);
                    }

                    // For a numbered fromSetup, the backup must contain a setup with that Number,
                    // otherwise FindSetup throws.
                    source ??= FindSetup(backup, (byte)fromSetup);

                    if (toSetup is ParameterSetup.All)
                    {
                        return RestoreToAllSetups(failedParameters, source, token);
                    }

                    failedParameters.AddRange(RestoreParameterSetup(source, (byte)toSetup, token));
                    // The link is written with an empty processed list, and its returned list is
                    // not used for a single target.
                    RestoreLinkedSetupParameter(source, (byte)toSetup, new List<int>(), token);

                    if (token.IsCancellationRequested)
                        return null;

                    return failedParameters;
                }
                finally
                {
                    // Also runs when a validation check throws, so every exit from the try block
                    // switches restore mode off again.
                    Connection.DataModel.StartStopParameterRestore(false);
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Writes the same source setup into setups 1 to 4 in turn and appends failures to the
        /// caller's list. Cancellation returns null, which drops the failures collected so far.
        /// </summary>
        private List<ParameterReference> RestoreToAllSetups(List<ParameterReference> failedParameters, ParameterBackupSetup setup, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return null;

            for (byte toSetupNumber = 1; toSetupNumber <= 4; toSetupNumber++)
            {
                if (token.IsCancellationRequested)
                    return null;

                failedParameters.AddRange(RestoreParameterSetup(setup, toSetupNumber, token));
            }

            return failedParameters;
        }

        /// <summary>
        /// Returns the first setup flagged Active. If none is flagged, it throws, so restoring from
        /// the active setup needs a backup made with that flag set.
        /// </summary>
        private static ParameterBackupSetup GetActiveParameterBackupSetup(IList<ParameterBackupSetup> setups)
        {
            ParameterBackupSetup active = null;
            foreach (ParameterBackupSetup setup in setups)
            {
                if (setup.Active)
                {
                    active = setup;
                    break;
                }
            }

            if (active == null)
                throw new InvalidOperationException("Active setup not found from selected backup!");

            return active;
        }

        /// <summary>
        /// Writes the target setup's link into parameter 12 from the stored parameter 13. The cell
        /// at position toSetup is read as a decimal number whose set bits name setups. With one set
        /// bit, that setup number is written. With several, the first candidate that is neither
        /// toSetup nor in processedSetups is written, and the next candidate is tried only if all
        /// LinkedSetupWriteAttempts writes fail. Nothing is written when the setup or its
        /// parameters are missing, when parameter 13 is not first, or when the cell's text is null.
        /// </summary>
        private List<int> RestoreLinkedSetupParameter(ParameterBackupSetup setup, byte toSetup, List<int> processedSetups, CancellationToken token)
        {
            var updatedSetups = new List<int>();
            if (setup is null || setup.Parameters is null)
            {
                return updatedSetups;
            }

            // Parameters[0] is where CreateSetupBackup stores parameter 13. If any other parameter
            // is first, the link is not written.
            Parameter linkedSetup = setup.Parameters[0].Id switch
            {
                "13" => setup.Parameters[0],
                _ => null
            };

            // Cells is indexed by position, which matches the cell number because
            // CreateSetupBackup numbers cells from 0 in order.
            if (linkedSetup is null || linkedSetup.Cells[toSetup].FormattedValue is null)
            {
                return updatedSetups;
            }

            int[] linked = ConvertBinaryToSet(linkedSetup.Cells[toSetup].FormattedValue);
            // Example: a cell holding "4" is binary 100, which gives [2]. Setup number 2 is then
            // written to parameter 12 of toSetup and returned as updated.
            if (linked.Length == 1)
            {
                // The link is sent as a single byte holding the setup number, with data type 5.
                IVariableValue variableValue = Connection.VariableService.CreateVariableValue(5, new byte[] { (byte)linked[0] }, 0, 1, null, null);

                bool writeFailed = true;
                // The write is retried until it succeeds, the token is cancelled or
                // LinkedSetupWriteAttempts writes were rejected.
                for (var attempt = 0; writeFailed && attempt < LinkedSetupWriteAttempts; attempt++)
                {
                    if (token.IsCancellationRequested)
                        return updatedSetups;

                    // Targets parameter 12, element 0, in the target setup.
                    writeFailed = !Connection.VariableService.SetVariableValue(new DeviceReference(Convert.ToUInt16("12"), 0, toSetup), variableValue).Ok;
                }

                if (!writeFailed)
                {
                    updatedSetups.Add(linked[0]);
                }

                return updatedSetups;
            }
            else
            {
                // updatedCount stops further writes after the first one that succeeds, so at most
                // one link value is written for toSetup. Example: "6" for toSetup 1 gives [1, 2];
                // 1 is skipped because it equals toSetup, and 2 is written.
                var updatedCount = 0;
                foreach (int setupNumber in linked)
                {
                    if (token.IsCancellationRequested)
                        return updatedSetups;
                    if (setupNumber != toSetup && !processedSetups.Contains(setupNumber) && updatedCount < 1)
                    {
                        IVariableValue variableValue = Connection.VariableService.CreateVariableValue(5, new byte[] { (byte)setupNumber }, 0, 1, null, null);

                        bool writeFailed = true;
                        for (var attempt = 0; writeFailed && attempt < LinkedSetupWriteAttempts; attempt++)
                        {
                            if (token.IsCancellationRequested)
                                return updatedSetups;

                            writeFailed = !Connection.VariableService
                                .SetVariableValue(new DeviceReference(Convert.ToUInt16("12"), 0, toSetup), variableValue).Ok;
                        }

                        if (!writeFailed)
                        {
                            updatedCount++;
                        }
                    }
                }
                return updatedSetups;
            }
        }

        /// <summary>
        /// Writes every stored parameter except 13 into setup number, in stored order, and returns
        /// the cells that failed. Parameter 13 is left to RestoreLinkedSetupParameter. Cancellation
        /// returns an empty list, which discards any failures already found.
        /// </summary>
        private IList<ParameterReference> RestoreParameterSetup(ParameterBackupSetup setup, byte number, CancellationToken token)
        {
            List<ParameterReference> failedWrites = new List<ParameterReference>();

            foreach (Parameter parameter in setup.Parameters)
            {
                if (token.IsCancellationRequested)
                    return new List<ParameterReference>();

                if (parameter.Id != "13")
                {
                    failedWrites.AddRange(WriteParameterCells(parameter, number, token));
                }
            }

            return failedWrites;
        }

        /// <summary>
        /// Returns a new filtered list and leaves the input list unchanged.
        /// CreateParameterBackupAsync applies it after setup 1.
        /// </summary>
        private static IList<IRestoreReference> RemoveCommon(IList<IRestoreReference> references)
        {
            var result = new List<IRestoreReference>();
            foreach (IRestoreReference reference in references)
            {
                // A reference is kept only when it has neither of the two common-to-all-setups flags.
                if (!reference.Options.HasFlag(RestoreParameterFlag.CommonToAllSetups) &&
                    !reference.Options.HasFlag(RestoreParameterFlag.CommonToAllSetupsExceptFactory))
                {
                    result.Add(reference);
                }
            }
            return result;
        }

        private IList<ParameterReference> RestoreAllParameterSetups(List<ParameterBackupSetup> setups, CancellationToken token)
        {
            List<ParameterReference> failedWrites = new List<ParameterReference>();
            var count = setups[0].Parameters.Count;
            for (int parameterIndex = 0; parameterIndex < count; parameterIndex++)
            {
                if (token.IsCancellationRequested)
                    return failedWrites;

                for (byte currentSetup = 1; currentSetup <= 4; currentSetup++)
                {
                    if (token.IsCancellationRequested)
                        return failedWrites;

                    var parameter = setups.FirstOrDefault(setup => setup.Number == currentSetup).Parameters[parameterIndex];

                    failedWrites.AddRange(WriteParameterCells(parameter, currentSetup, token));
                }
            }

            return failedWrites;
        }
        
        /// <summary>
        /// Writes each cell to the parameter number parsed from Id, at element cell.Number in the
        /// given setup, using the stored data type and raw bytes. A rejected write is recorded with
        /// its id, index and setup as strings; for example, Id "102", cell 3 and setup 2 give
        /// "102", "3" and "2". Later cells are still tried. On cancellation, the failures so far
        /// are returned.
        /// </summary>
        private List<ParameterReference> WriteParameterCells(Parameter parameter, byte setup, CancellationToken token)
        {
            List<ParameterReference> failedWrites = new List<ParameterReference>();

            foreach (ParameterCell cell in parameter.Cells)
            {
                if (token.IsCancellationRequested)
                    return failedWrites;

                IVariableValue variableValue = Connection.VariableService.CreateVariableValue(parameter.DataType, cell.Value, 0, cell.Value.Length, null, null);

                if (!Connection.VariableService.SetVariableValue(new DeviceReference(Convert.ToUInt16(parameter.Id), cell.Number, setup), variableValue).Ok)
                {
                    failedWrites.Add(new ParameterReference
                    {
                        Id = parameter.Id,
                        Index = cell.Number.ToString(),
                        Setup = setup.ToString()
                    });
                }
            }
            return failedWrites;
        }

        /// <summary>
        /// Turns a decimal string into the positions of its set bits, lowest first: "5" is 101 in
        /// binary, which gives [0, 2]. "0" has no set bit and gives an empty array, as does text
        /// that does not parse as an int.
        /// </summary>
        private int[] ConvertBinaryToSet(string value)
        {
            try
            {
                if (int.TryParse(value, out int setupInBinaryAsInt))
                {
                    string setupInBitsAsString = Convert.ToString(setupInBinaryAsInt, 2);
                    char[] array = setupInBitsAsString.ToCharArray();

                    // Reversing puts bit 0 at index 0, so the index of each '1' is its bit
                    // position.
                    Array.Reverse(array);

                    if (array.Length > 0 && array is not null)
                    {
                        return Enumerable.Range(0, array.Length).Where(i => array[i] == '1').ToArray();
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("error translating to binary value", exc);
            }

            return Array.Empty<int>();
        }

        /// <summary>
        /// Matches on each setup's Number field rather than on its position in the list, and
        /// returns the first match. A missing number throws InvalidOperationException.
        /// </summary>
        private static ParameterBackupSetup FindSetup(ParameterBackup backup, byte number)
        {
            foreach (ParameterBackupSetup setup in backup.Setups)
            {
                if (setup.Number == number)
                    return setup;
            }

            throw new InvalidOperationException($"Parameter setup number {number} not found from the backup!");
        }

        #endregion Parameter Restore

        #region Diagnosis

        /// <summary>
        /// Wraps each active fault with the XML parser. A failed fault read returns null rather
        /// than an empty list, so callers must check for null.
        /// </summary>
        public override async Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                IList<IDeviceAlarm> alarms = new List<IDeviceAlarm>();

                global::GARDEZO.Core.Common.Return.IServiceReturn<IList<IFaultElement>> faultLogs = Connection.FaultDiagnostics
                    .GetFaults(Faults.Active);

                if (faultLogs.Ok)
                {
                    return faultLogs.Value.Select(fault => new DeviceAlarm(fault, _xmlParser)).Cast<IDeviceAlarm>().ToList();
                }
                return null;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Active faults whose "Type" is not "Warning" come first, flagged active and indexed from
        /// 0. From the history, the first N entries are skipped, where N is the number of those
        /// active alarms, and the rest continue the index from N. With 2 active alarms and 5
        /// history entries, history entries 2 to 4 get indexes 2, 3 and 4. Any exception is logged
        /// at debug level, and the list as it stands is returned.
        /// </summary>
        public override async Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token)
        {
            List<IDeviceAlarm> alarmLog = new List<IDeviceAlarm>();
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    global::GARDEZO.Core.Common.Return.IServiceReturn<IList<IFaultElement>> activeAlarms = Connection.FaultDiagnostics
                        .GetFaults(Faults.Active);

                    global::GARDEZO.Core.Common.Return.IServiceReturn<IList<IFaultElement>> clearedAlarms = Connection.FaultDiagnostics
                        .GetFaults(Faults.History);

                    if (activeAlarms.Ok)
                    {
                        alarmLog = activeAlarms.Value
                            .Where(fault => fault["Type"].Value != "Warning")
                            .Select((alarm, index) => new DeviceAlarm(alarm, _xmlParser) { IsActive = true, Index = index }).Cast<IDeviceAlarm>()
                            .ToList();
                    }

                    int initialIndex = alarmLog.Count;

                    if (clearedAlarms.Ok)
                    {
                        alarmLog.AddRange(clearedAlarms.Value.Skip(initialIndex).Select(fault =>
                        {
                            // The counter serves as each alarm's Index, so it is read before the
                            // increment.
                            DeviceAlarm alarm = new DeviceAlarm(fault, _xmlParser) { Index = initialIndex };
                            initialIndex++;
                            return alarm;
                        }).Cast<IDeviceAlarm>());
                    }

                    return alarmLog;
                }
                catch (Exception)
                {
                    _logger.Debug("Failed to create alarm log");
                    return alarmLog;
                }

            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Only DeviceAlarm instances get details; anything else gives an empty list. The extended
        /// data is read for the alarm's Index and addressed by position, so positions 0 to 9 follow
        /// the reference order in GetExtendedFaultlogDataByAlarmIndexAsync. In that order, 0 is
        /// 4045, 1 is 4046, 2 is 1500, 3 is 1533, and 4 to 9 are 1540, 1541, 1542, 1543, 1548 and
        /// 1551. Names come from text ids in the XML parser.
        /// </summary>
        public override async Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                List<IDeviceAlarmParameter> parameters = new List<IDeviceAlarmParameter>();

                if (alarm is DeviceAlarm faultLogAlarm)
                {
                    var extendedParameterData = GetExtendedFaultlogDataByAlarmIndexAsync(faultLogAlarm.Index, token).Result;

                    parameters.AddRange(new List<IDeviceAlarmParameter>
                        {
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1185"), Value = extendedParameterData[4]?.ValueAsString },
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1189"), Value = extendedParameterData[5]?.ValueAsString },
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1405"), Value = extendedParameterData[6]?.ValueAsString },
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1125"), Value = extendedParameterData[7]?.ValueAsString },
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1193"), Value = extendedParameterData[8]?.ValueAsString },
                            new DeviceAlarmParameter{ Name = _xmlParser.GetValueById("1429"), Value = extendedParameterData[9]?.ValueAsString }
                        });

                    // Optional alarm fields are added only when present, in this fixed order. The
                    // help value is itself a text id and is translated as well.
                    if (faultLogAlarm.Identifier != null)
                    {
                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("1177"), Value = faultLogAlarm.Identifier });
                    }
                    if (faultLogAlarm.Time != null)
                    {
                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("3982"), Value = faultLogAlarm.Time });
                    }
                    if (faultLogAlarm.Value != null)
                    {
                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("1181"), Value = faultLogAlarm.Value });
                    }
                    if (faultLogAlarm.Help != null)
                    {
                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("9958"), Value = _xmlParser.GetValueById(faultLogAlarm.Help) });
                    }
                    // Each detail adds one entry carrying its own text and unit, with only the
                    // value of its first time-value pair.
                    if (faultLogAlarm.AlarmDetails != null)
                    {
                        foreach (IDeviceAlarmDetail alarmDetail in faultLogAlarm.AlarmDetails)
                        {
                            parameters.Add(new DeviceAlarmParameter
                            {
                                Name = alarmDetail.Text,
                                Value = alarmDetail.TimeValuePairs.Values.ElementAt(0).ToString(),
                                Unit = alarmDetail.Unit
                            });
                        }
                    }

                    // The first four positions are formatted one by one, each in its own try
                    // block, so a value that fails to format drops only its own entry. Positions 0
                    // and 1 are shown as HEX with "hex" appended, position 2 with unit "h", and
                    // position 3 as a date-time.
                    for (int i = 0; i < 4; i++)
                    {
                        try
                        {
                            switch (i)
                            {
                                case 0:
                                    if (extendedParameterData[0]?.GetFormattedValue("HEX") != null)
                                    {
                                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("21901"), Value = extendedParameterData[0]?.GetFormattedValue("HEX") + "hex" });
                                    }
                                    break;

                                case 1:
                                    if (extendedParameterData[1]?.GetFormattedValue("HEX") != null)
                                    {
                                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("21909"), Value = extendedParameterData[1]?.GetFormattedValue("HEX") + "hex" });
                                    }
                                    break;

                                case 2:
                                    if (extendedParameterData[2]?.ValueAsString != null)
                                    {
                                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("1145"), Value = extendedParameterData[2]?.ValueAsString, Unit = "h" });
                                    }
                                    break;

                                case 3:
                                    if (extendedParameterData[3]?.ValueAsDateTime != null)
                                    {
                                        parameters.Add(new DeviceAlarmParameter { Name = _xmlParser.GetValueById("4366"), Value = extendedParameterData[3]?.ValueAsDateTime.ToString() });
                                    }
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                    }
                }
                return parameters;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Uses the same ten parameter numbers as GetExtendedFaultlogDataByAlarmIndexAsync, but
        /// 4045, 4046 and 1533 are built with the extra reference arguments instead of an alarm
        /// index. Null menu items are dropped, so positions are not fixed here. Errors are logged
        /// and give an empty list.
        /// </summary>
        public override async Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    List<global::GARDEZO.Core.Common.Reference.IReference> references = new List<global::GARDEZO.Core.Common.Reference.IReference>
                    {
                        new DeviceReference(4045, 0, 0, 0, true),
                        new DeviceReference(4046, 0, 0, 0, true),
                        new DeviceReference((ushort)1500),
                        new DeviceReference(1533, 0, 0, 0, true),
                        new DeviceReference((ushort)1540),
                        new DeviceReference((ushort)1541),
                        new DeviceReference((ushort)1542),
                        new DeviceReference((ushort)1543),
                        new DeviceReference((ushort)1548),
                        new DeviceReference((ushort)1551)
                    };

                    return Connection.DataModel.GetMenuItems(references).Where(param => param is not null)
                        .Select(param => new DeviceParameter(param, _xmlParser)).Cast<IDeviceParameter>().ToList();
                }
                catch (Exception exc)
                {
                    _logger.ErrorWithFormat("Could not get alarm log parameters", exc); return new List<IDeviceParameter>();
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// The alarm index is cast to byte, so it wraps modulo 256: index 300 reads element 44.
        /// Only 4045, 4046 and 1533 take the index; the others are read as plain values. Returns
        /// the raw values in request order, or an empty list after logging an error.
        /// </summary>
        private async Task<IList<IVariableValue>> GetExtendedFaultlogDataByAlarmIndexAsync(int index, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                try
                {
                    List<global::GARDEZO.Core.Common.Reference.IReference> references = null;

                    byte index_ = (byte)index;

                    references = new List<global::GARDEZO.Core.Common.Reference.IReference>
                    {
                        new DeviceReference((ushort)4045, index_),
                        new DeviceReference((ushort)4046, index_),
                        new DeviceReference((ushort)1500),
                        new DeviceReference((ushort)1533, index_),
                        new DeviceReference((ushort)1540),
                        new DeviceReference((ushort)1541),
                        new DeviceReference((ushort)1542),
                        new DeviceReference((ushort)1543),
                        new DeviceReference((ushort)1548),
                        new DeviceReference((ushort)1551)
                    };

                    return Connection.VariableService.GetVariableValues(references).Value;
                }
                catch (Exception exc)
                {
                    _logger.ErrorWithFormat("Could not get alarm log parameters", exc);
                    return new List<IVariableValue>();
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Resolves parameters 1540 to 1544 and elements 0 to 3 of 1560 to menu items. Unresolved
        /// items are dropped, so the result can hold fewer than nine entries. Exceptions are not
        /// caught and fault the task.
        /// </summary>
        public override async Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                List<global::GARDEZO.Core.Common.Reference.IReference> references = new List<global::GARDEZO.Core.Common.Reference.IReference>
                {
                    new DeviceReference((ushort)1540),
                    new DeviceReference((ushort)1541),
                    new DeviceReference((ushort)1542),
                    new DeviceReference((ushort)1543),
                    new DeviceReference((ushort)1544),
                    new DeviceReference((ushort)1560, 0),
                    new DeviceReference((ushort)1560, 1),
                    new DeviceReference((ushort)1560, 2),
                    new DeviceReference((ushort)1560, 3)
                };

                return Connection.DataModel.GetMenuItems(references).Where(menuItem => menuItem is not null)
                    .Select(menuItem => new DeviceParameter(menuItem, _xmlParser)).Cast<IDeviceParameter>().ToList();

            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Reduces the text of parameter 0-14 to a single setup. Text ending in "A" maps to the
        /// inherited ActiveSetup value; any other text maps to its last character, so "x2" gives
        /// "2". Null gives an empty string. An empty string throws from Substring, and
        /// GetEditSetupAsync's catch turns that into an empty string.
        /// </summary>
        private string ParseEditSetup(string editSetupAsHex)
        {
            if (editSetupAsHex is null)
            {
                return string.Empty;
            }
            if (editSetupAsHex.EndsWith("A", StringComparison.Ordinal))
            {
                return ActiveSetup;
            }
            return editSetupAsHex.Substring(editSetupAsHex.Length - 1, 1);
        }

        #endregion Diagnosis

        #region Version check
        /// <summary>
        /// True only when the device type is one of five known types and its firmware lies in that
        /// type's inclusive range: FC102 5.20–5.29, FC103 2.20–2.29, FC202 3.21–3.29, and FC301 and
        /// FC302 8.10–8.19. System.Version compares each part as a number, so "5.3" has minor part
        /// 3 and counts as below 5.20. A firmware string that Version cannot parse throws.
        /// </summary>
        protected override async Task<bool> CheckLcpCopyCompatibilityByFirmwareVersion(CancellationToken token)
        {
            var minFc102Version = new Version("5.20");
            var minFc103Version = new Version("2.20");
            var minFc202Version = new Version("3.21");
            var minFc30xVersion = new Version("8.10");

            var maxFc102Version = new Version("5.29");
            var maxFc103Version = new Version("2.29");
            var maxFc202Version = new Version("3.29");
            var maxFc30xVersion = new Version("8.19");

            string deviceType = await GetDeviceType(token);
            var driveFirmwareVersion = new Version(await GetDriveFirmwareVersionAsync(token));

            switch (deviceType)
            {
                case "FC102" when driveFirmwareVersion.CompareTo(minFc102Version) >= 0 && driveFirmwareVersion.CompareTo(maxFc102Version) <= 0:
                case "FC103" when driveFirmwareVersion.CompareTo(minFc103Version) >= 0 && driveFirmwareVersion.CompareTo(maxFc103Version) <= 0:
                case "FC202" when driveFirmwareVersion.CompareTo(minFc202Version) >= 0 && driveFirmwareVersion.CompareTo(maxFc202Version) <= 0:
                case "FC301" when driveFirmwareVersion.CompareTo(minFc30xVersion) >= 0 && driveFirmwareVersion.CompareTo(maxFc30xVersion) <= 0:
                case "FC302" when driveFirmwareVersion.CompareTo(minFc30xVersion) >= 0 && driveFirmwareVersion.CompareTo(maxFc30xVersion) <= 0:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns parameter 1543 as text. Exceptions fault the task.
        /// </summary>
        public override async Task<string> GetDriveFirmwareVersionAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                return Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1543), 0, null).Value
                    .ValueAsString;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Returns parameter 1548 as text. IsLCPVersionIncompatibleAsync parses its last token.
        /// </summary>
        public override async Task<string> GetLCPFirmwareVersionAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                return Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1548), 0, null).Value.ValueAsString;
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Reads the product code from parameter 1540. Any code starting with "LD-30" is reported
        /// as "FC302"; otherwise all hyphens are removed, so "FC-202" becomes "FC202".
        /// </summary>
        public override async Task<string> GetDeviceFCType(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
            {
                global::GARDEZO.Core.Common.Return.IServiceReturn<IVariableValue> productCode = Connection.VariableService.GetVariableValue(new DeviceReference((ushort)1540), 0, null);
                if (productCode.Value.ValueAsString.StartsWith("LD-30", StringComparison.Ordinal))
                {
                   return "FC302";
                }
                return productCode.Value.ValueAsString.Replace("-", "");
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Maps the drive type to its stored latest version. GetDeviceFCType is called with
        /// CancellationToken.None, so the token passed in has no effect on that read.
        /// </summary>
        public override async Task<Version> GetLatestDriveVersionAsync(CancellationToken token)
        {
            switch (await GetDeviceFCType(CancellationToken.None))
            {
                case "FC102":
                {
                    return latestFc102Version;
                }
                case "FC103":
                {
                    return latestFc103Version;
                }
                case "FC202":
                {
                    return latestFc202Version;
                }

                case "FC301":
                case "FC302":
                {
                    return latestFc30xVersion;
                }
                default:
                    // An unknown type has no known latest version, so 0.0 is returned.
                    return new Version();
            }
        }

        public override Version GetLatestLCPVersion()
        {
            return latestLCPFirmwareVersion;
        }

        /// <summary>
        /// True when the drive firmware is below the latest known version for its type: an FC202 at
        /// 3.30 is below 3.40 and gives true, while 3.40 or higher gives false. Unknown types, and
        /// empty version or type strings, give false. A firmware string that Version cannot parse
        /// throws.
        /// </summary>
        public override async Task<bool> IsDriveVersionIncompatible(CancellationToken token)
        {
            string driveFirmwareVersion = await GetDriveFirmwareVersionAsync(token);
            string deviceType = await GetDeviceFCType(token);
            if (driveFirmwareVersion.Length != 0 && deviceType.Length != 0)
            {
                var iDriveFirmwareVersion = new Version(driveFirmwareVersion);

                switch (deviceType)
                {
                    case "FC102":
                    {
                        var result = iDriveFirmwareVersion.CompareTo(latestFc102Version) >= 0;
                        return result == false;
                    }
                    case "FC103":
                    {
                        var result = iDriveFirmwareVersion.CompareTo(latestFc103Version) >= 0;
                            return result == false;
                        }
                    case "FC202":
                    {
                        var result = iDriveFirmwareVersion.CompareTo(latestFc202Version) >= 0;
                            return result == false;
                        }

                    case "FC301":
                    case "FC302":
                    {
                        var result = iDriveFirmwareVersion.CompareTo(latestFc30xVersion) >= 0;
                            return result == false;
                        }
                    default:
                            return false;
                }
            }

            return false;
        }


        /// <summary>
        /// Split with a null separator array splits on whitespace, and the last token is parsed as
        /// a version: "XYZ 1.8" gives 1.8, which is below 1.9, so the result is true. An empty
        /// string gives false.
        /// </summary>
        public override async Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token)
        {
            string LCPFirmwareVersion = await GetLCPFirmwareVersionAsync(token);
            if (LCPFirmwareVersion.Length != 0)
            {
                char[] separators = null;
                var partOfVersion = LCPFirmwareVersion.Split(separators);
                var iLCPFirmware = new Version(partOfVersion[partOfVersion.Length - 1]);
                    return iLCPFirmware.CompareTo(latestLCPFirmwareVersion) < 0;
            }
            return false;
        }

        #endregion Version check
    }
}

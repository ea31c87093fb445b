/*
 * Adapts one drive family's IDrive connection to the WLCP device contract: it browses menus, reads
 * and writes parameter values, reads active and logged faults and steps the drive's wizard. Most
 * calls run the drive's blocking services (DeviceControl, DataModel, VariableService,
 * FaultDiagnostics, WizardService) inside a long-running task so callers can await them. Data
 * flows in one direction: groups from GetMenuAsync or GetMenuContentsAsync go back into
 * GetParametersAsync or GetMenuContentsAsync, which cast them to DeviceParameterGroup to reach the
 * menu element. The DeviceParameter objects built there carry the Item whose Reference the value
 * read and write methods use. Many members return fixed answers instead of asking the drive: setup
 * "1", empty version strings, false checks and null backups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARDEZO.API.Common;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Core.Variable;
using WLCP.Adapter.Device.GARDEZO.Base;
using WLCP.Core.Device;
using WLCP.Core.Device.Backup;
using WLCP.Core.Helpers;
using WLCP.Core.Logger;
using WLCP.Core.XmlParser;
using MenuType = WLCP.Core.Device.MenuType;

namespace WLCP.Adapter.Device.GARDEZO.Welvovia
{
    /// <summary>
    /// Only groups and parameters built by this adapter's own types can be passed back in, because
    /// the methods below cast them to DeviceParameterGroup and DeviceParameter.
    /// </summary>
    public class Device : Base.Device
    {
        #region Constructors

        // ReSharper disable once SuggestBaseTypeForParameter
        private readonly IXmlParser _parser;

        /// <summary>
        /// The container is optional and goes only to the base constructor.
        /// </summary>
        public Device(IDrive connection, ILogger logger, IXmlParser parser, IContainer container = null) : base(connection, logger, parser, container)
        {
            // The parser is kept here as well as passed to the base, and every DeviceParameter and
            // DeviceParameterValue built below receives this field.
            _parser = parser;
        }

        #endregion Constructors

        #region Device overrides

        /// <summary>
        /// Returns device mode.
        /// Local - standard logic/mode.
        /// Remote - remote logic/mode.
        /// Unknown - neither of the two previously mentioned.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<DeviceMode> GetDeviceModeAsync(CancellationToken token)
        {
            // LongRunning normally gives the work its own thread, so the blocking status read does
            // not hold a pool thread. The token only stops the task if it is cancelled before the
            // task starts.
            return await Task.Factory.StartNew(() =>
                                               {
                                                   try
                                                   {
                                                       // The status read can throw, for example when the
                                                       // connection is lost. The catch below turns any such
                                                       // exception into Unknown instead of faulting the
                                                       // task.
                                                       var deviceControlStatus = Connection.DeviceControl.GetStatus();
                                                       // Only an explicit Remote control place counts as
                                                       // remote. Every other place the drive reports,
                                                       // including ones not named here, is treated as
                                                       // Local.
                                                       if (deviceControlStatus.ControlPlace == ControlPlace.Remote)
                                                       {
                                                           return DeviceMode.Remote;
                                                       }
                                                       return DeviceMode.Local;
                                                   }
                                                   catch (Exception)
                                                   {
                                                       // Unknown therefore means the status could not be
                                                       // read at all, not that the drive reported a third
                                                       // mode.
                                                       return DeviceMode.Unknown;
                                                   }
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        /// <summary>
        /// Return menu list.
        /// </summary>
        /// <param name="menuType">Type of menu</param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<IList<IDeviceParameterGroup>> GetMenuAsync(MenuType menuType, CancellationToken token)
        {
            // The returned list holds only top-level groups. Their contents are fetched later
            // through GetParametersAsync or GetMenuContentsAsync.
            return await Task.Factory.StartNew(() =>
                                               {
                                                   IList<IDeviceParameterGroup> menu = new List<IDeviceParameterGroup>();

                                                   IList<IMenuElement> rootMenu;
                                                   // Parameter asks for the drive's default root menu
                                                   // and Monitor asks for the Main menu type. Any other
                                                   // MenuType value throws, which faults the returned
                                                   // task instead of returning an empty list.
                                                   switch (menuType)
                                                   {
                                                       case MenuType.Parameter:
                                                           rootMenu = Connection.DataModel.GetRootMenu();
                                                           break;
                                                       case MenuType.Monitor:
                                                           rootMenu = Connection.DataModel.GetRootMenu(global::GARDEZO.Core.Drive.Data.MenuType.Main);
                                                           break;
                                                       default:
                                                           throw new ArgumentOutOfRangeException(nameof(menuType), menuType, null);
                                                   }

                                                   // Cancellation is checked once, after the root menu
                                                   // has been read, so a cancel during that read still
                                                   // waits for it to finish.
                                                   token.ThrowIfCancellationRequested();

                                                   foreach (var menuElement in rootMenu)
                                                   {
                                                       // Leaf items that sit directly under the root are
                                                       // dropped, as are hidden entries. Only visible
                                                       // submenus become groups.
                                                       if (menuElement.IsMenu && menuElement.IsVisible)
                                                       {
                                                           // Unlike the other builders in this class, this
                                                           // group gets the base Parser property rather than
                                                           // the _parser field, and it is created with no
                                                           // parent group.
                                                           menu.Add(new DeviceParameterGroup(menuElement, Parser));
                                                       }
                                                   }
                                                   return menu;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        /// <summary>
        /// Return list of parameters (without their values!) in group parent.
        /// </summary>
        /// <param name="parent">Reference to menu group</param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<IList<IDeviceParameter>> GetParametersAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            // The result lists only the parameters directly in the group. Nested submenus are
            // skipped here; GetMenuContentsAsync returns them.
            return await Task.Factory.StartNew(() =>
                                               {
                                                   var result = new List<IDeviceParameter>();
                                                   // The cast requires a group built by this adapter.
                                                   // Any other IDeviceParameterGroup implementation
                                                   // throws InvalidCastException inside the task.
                                                   var children = Connection.DataModel.GetMenu(((DeviceParameterGroup) parent).Element);

                                                   // A null menu from the data model yields an empty
                                                   // list rather than a failure.
                                                   if (children != null)
                                                   {
                                                       // Filtering to visible non-menu elements before the
                                                       // lookup keeps submenus and hidden items out of the
                                                       // batch request.
                                                       var menuElements =
                                                           children.Where(
                                                                          menuElement =>
                                                                          menuElement.IsMenu == false &&
                                                                          menuElement.IsVisible).ToList();

                                                       // All leaf elements are resolved in one data-model
                                                       // call instead of one call per element.
                                                       var items = Connection.DataModel.GetMenuItems(menuElements);

                                                       foreach (var menuItem in items)
                                                       {
                                                           try
                                                           {
                                                               // A parameter that cannot be built is logged and
                                                               // skipped, so the result can be shorter than the
                                                               // element list. For example, five visible items with
                                                               // one bad item give four parameters.
                                                               result.Add(new DeviceParameter(menuItem, _parser));
                                                           }
                                                           catch (Exception ex)
                                                           {
                                                               Logger.ErrorWithFormat("Failed to create parameter ID {0}, exc: {1}", menuItem.Identifier, ex.Message);
                                                           }
                                                       }
                                                   }
                                                       

                                                   return result;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        /// <summary>
        /// Returns group content - parameters and/or arrays of parameters.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public override Task<IList<IDeviceMenuItem>> GetMenuContentsAsync(IDeviceParameterGroup parent, CancellationToken token)
        {
            // This override is not marked async and returns the StartNew task directly, so an
            // exception thrown inside the lambda reaches the caller only through that task.
            return Task.Factory.StartNew(() =>
                                               {
                                                   IList<IDeviceMenuItem> result = new List<IDeviceMenuItem>();
                                                   // The same cast as in GetParametersAsync applies:
                                                   // the parent must be a DeviceParameterGroup built by
                                                   // this adapter.
                                                   var children = Connection.DataModel.GetMenu(((DeviceParameterGroup)parent).Element);
                                                   // Cancellation is checked after the menu read and
                                                   // again after the batch item read, never in the
                                                   // middle of either call.
                                                   token.ThrowIfCancellationRequested();

                                                   if (children != null)
                                                   {
                                                       IList<IMenuElement> menuElements = new List<IMenuElement>();
                                                       // Submenus are added to the result during this pass,
                                                       // while leaf items are only collected. As a result,
                                                       // every group ends up before every parameter,
                                                       // whatever order the drive listed them in.
                                                       foreach (var menuElement in children)
                                                       {
                                                           if (menuElement.IsVisible)
                                                           {
                                                               if (menuElement.IsMenu)
                                                               {
                                                                   // Child groups record the parent passed in, unlike
                                                                   // the top-level groups from GetMenuAsync.
                                                                   result.Add(new DeviceMenuItem(new DeviceParameterGroup(menuElement, Parser, parent)));
                                                               }
                                                               else
                                                               {
                                                                   menuElements.Add(menuElement);
                                                               }
                                                           }
                                                       }

                                                       // The batch lookup is skipped when the group holds
                                                       // only submenus or hidden items, so no empty request
                                                       // is sent.
                                                       if (0 < menuElements.Count)
                                                       {
                                                           var items = Connection.DataModel.GetMenuItems(menuElements);
                                                           token.ThrowIfCancellationRequested();
                                                           foreach (var parameter in items)
                                                           {
                                                               // There is no try/catch here, so one parameter that
                                                               // fails to build faults the whole task instead of
                                                               // being logged and skipped as in GetParametersAsync.
                                                               result.Add(new DeviceMenuItem(new DeviceParameter(parameter, _parser)));                                                                
                                                           }
                                                       }
                                                   }

                                                   return result;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        /// <summary>
        /// Gets the value of the paramater.
        /// </summary>
        /// <param name="parameters">List of parameters for which you want to have values.</param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<IList<IDeviceParameterValue>> NewGetParameterValuesAsync(IList<IDeviceParameter> parameters,
                                                                                             CancellationToken token)
        {
            // All values are read in one VariableService call, and the results are then paired
            // with the parameters by position.
            return await Task.Factory.StartNew(() =>
                {
                    // Each parameter must be a DeviceParameter; its Item's Reference identifies
                    // the variable on the drive.
                    var references = parameters.Select(deviceParameter => ((DeviceParameter) deviceParameter).Item.Reference).ToList();

                    var values = Connection.VariableService.GetVariableValues(references);

                    var parameterValues = new List<IDeviceParameterValue>();

                    // The loop runs over the count of returned values and indexes the parameter
                    // list with the same i. Value i is therefore wrapped with parameter i's item,
                    // type and text, which relies on the service keeping the request order.
                    for (var i = 0; i < values.Value.Count; i++)
                    {
                        var item = ((DeviceParameter)parameters[i]).Item;
                        var value = values.Value[i];
                        parameterValues.Add(new DeviceParameterValue(item, value, parameters[i].Type, item.Text, _parser));
                    }

                    return parameterValues;
                },
                token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Reads one parameter's current value from the drive and returns it formatted as a string
        /// by DeviceParameterValue.
        /// </summary>
        public async override Task<string> GetParameterValueAsync(IDeviceParameter parameter, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                {
                    var reference = ((DeviceParameter) parameter).Item.Reference;
                    // The whole result is kept so that its Value can be wrapped below. The
                    // protected GetParameterValue further down instead checks Ok and returns null
                    // on a failed read.
                    var value = Connection.VariableService.GetVariableValue(reference);
                    var deviceParameter = ((DeviceParameter) parameter).Item;
                    var parameterValue = new DeviceParameterValue(deviceParameter, value.Value, parameter.Type, deviceParameter.Text, _parser);

                    return parameterValue.ValueAsString;
                },
                token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Changes parameter value.
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="parameterValue"></param>
        /// <param name="valueAsString"></param>
        /// <param name="valueAsBinary"></param>
        /// <param name="valueAsDateTime"></param>
        /// <param name="valueAsTimeSpan"></param>
        /// <returns></returns>
        public async override Task<int> SetParameterValueAsync(IDeviceParameter parameter, IDeviceParameterValue parameterValue = null, string valueAsString = null,
                byte[] valueAsBinary = null, DateTime? valueAsDateTime = null, TimeSpan? valueAsTimeSpan = null)
        {
            // This StartNew overload takes no token and no explicit scheduler, so the write cannot
            // be cancelled and runs on TaskScheduler.Current.
            return await Task.Factory.StartNew(() =>
                {
                    DeviceParameterValue pair;
                    // A given parameter takes precedence over a given parameterValue. The pair is
                    // then built from the parameter's item and the value the item currently holds,
                    // and only its type and menu item are used below.
                    if (parameter != null)
                    {
                        var deviceParameter = parameter as DeviceParameter;
                        pair = new DeviceParameterValue(deviceParameter.Item, deviceParameter.Item.Value, parameter.Type, deviceParameter.Item.Text, _parser);
                    }
                    else if (parameterValue != null)
                    {
                        pair = parameterValue as DeviceParameterValue;
                    }
                    else
                        return 0;

                    IVariableValue value;

                    // A string value wins over a binary value when both are supplied.
                    if (valueAsString != null)
                    {
                        var length = 0;
                        if (pair.Type == ParameterType.String)
                        {
                            // If we are setting string value we must set proper length. No need for other types.
                            length = System.Text.Encoding.UTF8.GetBytes(valueAsString).Length;
                        }
                        // The new value is created with the target item's data type and format, so
                        // the string is then parsed under that format when ValueAsString is
                        // assigned.
                        value = Connection.VariableService.CreateVariableValue(pair.MenuItem.DataType, null, 0, length, pair.MenuItem.Format);
                        value.ValueAsString = valueAsString;
                    }
                    else if (valueAsBinary != null)
                    {
                        // Binary values are sized to the array length and are created without
                        // passing the item's format.
                        value = Connection.VariableService.CreateVariableValue(pair.MenuItem.DataType, null, 0, valueAsBinary.Length);
                        value.ValueAsBinary = valueAsBinary;
                    }
                    else
                    {
                        // When neither a string nor a binary value is supplied, 0 is returned and
                        // nothing is written.
                        return 0;
                    }
                    
                    // The drive's error code from the write is returned as-is, so the caller has
                    // to tell success from failure.
                    var result = Connection.VariableService.SetVariableValue(pair.MenuItem.Reference, value);
                    return result.ErrorCode;
                },
                TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Checks if initial and setting passwords are equal or NOT.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<bool> ArePasswordsEqualAsync(CancellationToken token)
        {
            // No call reaches the drive: the result is always false.
            return await Task.Factory.StartNew(() =>
                {
                    return false;
                },
                token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Finds parameter by its number.
        /// </summary>
        /// <param name="searchCriteria"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async override Task<IDeviceParameter> FindParameterAsync(string searchCriteria, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                {
                    IDeviceParameter foundParameter = null;
                    // Dashes are removed before parsing. For example, "1-10" becomes "110" and is
                    // looked up as parameter 110.
                    if (searchCriteria.Contains("-"))
                    {
                        searchCriteria = searchCriteria.Replace("-", "");
                    }
                    ushort parameterId;
                    // The id must fit a ushort. "70000", "abc" or an empty string after removing
                    // dashes fail to parse and throw ArgumentException, which faults the task.
                    var IsParsed = ushort.TryParse(searchCriteria, out parameterId);
                    if (!IsParsed)
                    {
                        throw new ArgumentException(nameof(searchCriteria));
                    }
                    IList<IReference> references = new List<IReference>()
                        {
                            new DeviceReference(parameterId)
                        };
                    // The single-reference list goes through the same batch lookup used for menus.
                    // A null first item or an empty result both make the method return null
                    // instead of throwing.
                    var items = Connection.DataModel.GetMenuItems(references);
                    if (items.Count > 0 && items[0] != null)
                    {
                        foundParameter = new DeviceParameter(items[0], _parser);
                    }
                    return foundParameter;
                },
                token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Returns list of parameters representing device status.
        /// </summary>
        /// <returns></returns>
        public override IList<IDeviceParameter> GetStatusParameters()
        {
            // Runs synchronously on the caller's thread, unlike the Task-based members.
            IList<IDeviceParameter> result = new List<IDeviceParameter>();
            // The status parameters live under a fixed submenu reference rather than under the
            // root menu. A null result gives an empty list.
            var statusMenu = Connection.DataModel.GetRootMenu(new DeviceReference((short)4, (short)113, (short)0));
            if (statusMenu != null)
            {
                // As with normal groups, only visible leaf items are kept, so submenus inside the
                // status menu are not walked.
                var statusMenuElements = statusMenu.Where(
                                                          menuElement =>
                                                          menuElement.IsMenu == false &&
                                                          menuElement.IsVisible).ToList();

                var statusParameters = Connection.DataModel.GetMenuItems(statusMenuElements);

                foreach (var menuElement in statusParameters)
                {
                    try
                    {
                        // A failing parameter is logged with its identifier and skipped, so the
                        // status list may be partial.
                        result.Add(new DeviceParameter(menuElement, _parser));
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorWithFormat("Failed to create parameter ID {0}, exc: {1}", menuElement.Identifier, ex.Message);
                    }
                }
            }

            return result;
        }

        public async override Task<IList<IDeviceAlarm>> GetActiveAlarmsAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                                               {
                                                   // The cheap control-status check comes first, so the
                                                   // fault list is only read when the drive reports an
                                                   // alarm state.
                                                   if (Connection.DeviceControl.GetStatus().AlarmState == AlarmState.NoAlarm)
                                                   {
                                                       // Callers get null, not an empty list, both when
                                                       // there is no alarm and when the fault read fails
                                                       // below.
                                                       return null;
                                                   }

                                                   var faults = Connection.FaultDiagnostics.GetFaults(Faults.Active);
                                                   if (faults.Ok)
                                                   {
                                                       // Active faults are wrapped with true; the history
                                                       // read below wraps its faults with false.
                                                       return faults.Value.Select(fault => new DeviceAlarm(fault, true)).Cast<IDeviceAlarm>().ToList();
                                                   }

                                                   return null;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        public async override Task<IList<IDeviceAlarm>> GetAlarmLogAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                                               {
                                                   // The history is read without checking the current
                                                   // alarm state first, so it can return entries while
                                                   // no alarm is active.
                                                   var faults = Connection.FaultDiagnostics.GetFaults(Faults.History);
                                                   if (faults.Ok)
                                                   {
                                                       // Each fault is wrapped as a DeviceAlarm and cast up
                                                       // to IDeviceAlarm so the list matches the interface
                                                       // type.
                                                       return faults.Value.Select(fault => new DeviceAlarm(fault, false)).Cast<IDeviceAlarm>().ToList();
                                                   }

                                                   return null;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        public async override Task<IList<IDeviceAlarmParameter>> GetAlarmParametersAsync(IDeviceAlarm alarm, CancellationToken token)
        {
            return await Task.Factory.StartNew(() =>
                                               {
                                                   var parameters = new List<IDeviceAlarmParameter>();
                                                   // An alarm not created by this adapter fails the
                                                   // as-cast and produces an empty list instead of an
                                                   // exception.
                                                   var faultAlarm = alarm as DeviceAlarm;
                                                   if (faultAlarm != null)
                                                   {
                                                       // Each of the three fields is added only when it is
                                                       // not null, always in the order time, report value,
                                                       // description. An alarm with only Help set yields
                                                       // one entry.
                                                       if (faultAlarm.Time != null)
                                                       {
                                                           parameters.Add(new DeviceAlarmParameter() { Name = "Operating Time", Value = faultAlarm.Time });
                                                       }
                                                       if (faultAlarm.Value != null)
                                                       {
                                                           parameters.Add(new DeviceAlarmParameter() { Name = "Report value", Value = faultAlarm.Value });
                                                       }
                                                       if (faultAlarm.Help != null)
                                                       {
                                                           parameters.Add(new DeviceAlarmParameter() { Name = "Description", Value = faultAlarm.Help });
                                                       }

                                                   }

                                                   return parameters;
                                               },
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        public async override Task<IList<IDeviceParameter>> GetExtendedFaultlogDataAsync(CancellationToken token)
        {
            return new List<IDeviceParameter>();
        }

        public async override Task<string> GetActiveSetupAsync(CancellationToken token)
        {
            return "1";
        }

        public async override Task<string> GetEditSetupAsync(CancellationToken token)
        {
            return "1";
        }

        public async override Task<string> GetDriveSerialAsync(CancellationToken token)
        {
            return "DD";
        }

        public async override Task<string> GetModeButtonSettingAsync(DeviceMode mode, CancellationToken token)
        {
            return "";
        }

        public async override Task<string> GetDriveFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }
        public async override Task<string> GetLCPFirmwareVersionAsync(CancellationToken token)
        {
            return "";
        }

        /// <summary>
        /// Without firmware versions there is nothing to compare, so the drive and LCP are never
        /// reported out of date and no newer version is known.
        /// </summary>
        public async override Task<bool> IsDriveVersionIncompatible(CancellationToken token)
        {
            return false;
        }

        public async override Task<bool> IsLCPVersionIncompatibleAsync(CancellationToken token)
        {
            return false;
        }

        public async override Task<Version> GetLatestDriveVersionAsync(CancellationToken token)
        {
            return null;
        }

        public override Version GetLatestLCPVersion()
        {
            return null;
        }

        /// <summary>
        /// The drive type as the drive reports it.
        /// </summary>
        public async override Task<string> GetDeviceFCType(CancellationToken token)
        {
            // The first info entry of type DriveType supplies the type. A missing entry or a null
            // value gives an empty string, never null.
            return await Task.Factory.StartNew(() => Connection.DeviceInfo.GetAllInfos()
                                                   .FirstOrDefault(info => info.Type == global::GARDEZO.Core.Device.Identification.DeviceInfoType.DriveType)?.Value ?? "",
                                               token,
                                               TaskCreationOptions.LongRunning,
                                               TaskScheduler.Default);
        }

        /// <summary>
        /// The mode label is the mode itself.
        /// </summary>
        public override Task<DeviceMode> GetDeviceModeLabelAsync(CancellationToken token)
        {
            // Delegates to GetDeviceModeAsync, so the label can also be Unknown when the status
            // cannot be read.
            return GetDeviceModeAsync(token);
        }

        /// <summary>
        /// The drive has no status lines, so the status message is empty.
        /// </summary>
        public override string GetStatusMessage()
        {
            return "";
        }

        /// <summary>
        /// The drive offers no drive profile parameters.
        /// </summary>
        public async override Task<IList<IDeviceParameter>> GetDriveProfileParametersAsync(CancellationToken token)
        {
            return new List<IDeviceParameter>();
        }

        protected override string GetParameterValue(IDeviceParameter parameter)
        {
            var item = ((DeviceParameter)parameter).Item;
            // Unlike GetParameterValueAsync, this synchronous read checks Ok and returns null on
            // failure instead of formatting a failed value.
            var value = Connection.VariableService.GetVariableValue(item.Reference, 0, null);
            // The value is wrapped in the base namespace's DeviceParameterValue to produce the
            // formatted string.
            return value.Ok ? new Base.DeviceParameterValue(item, value.Value, parameter.Type, item.Text, _parser).ValueAsString : null;
        }

        /// <summary>
        /// The drive has no initial password and no LCP copy, so neither can be changed or made.
        /// </summary>
        public async override Task<bool> ChangeInitialPasswordAsync(string newPassword, CancellationToken token)
        {
            return false;
        }

        protected async override Task<bool> CheckLcpCopyCompatibilityByFirmwareVersion(CancellationToken token)
        {
            return false;
        }

        public async override Task<IList<MetaData>> CreateBackupMetadataAsync(string name)
        {
            // The three entries are always name, device type and timestamp, in that order.
            return new List<MetaData>
            {
                new MetaData { Type = MetaDataType.name, Value = name },
                new MetaData { Type = MetaDataType.device_type, Value = await GetDeviceFCType(CancellationToken.None) },
                new MetaData { Type = MetaDataType.timestamp, Value = DateTime.Now.ToString() }
            };
        }

        public async override Task<ParameterBackup> CreateParameterBackupAsync(ParameterSetup setupToBackup, CancellationToken token)
        {
            return null;
        }

        public async override Task<IList<ParameterReference>> RestoreParameterBackupAsync(ParameterBackup backup, ParameterSetup fromSetup, ParameterSetup toSetup, CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// The help chatbot serves the VLT drives only, so no answer comes back.
        /// </summary>
        public async override Task<string> SendChatBotMessageAsync(string jsonMessage, bool isInitialized, CancellationToken token)
        {
            return null;
        }

        public async override Task<IWizardStartStopResult> StartWizardAsync(CancellationToken token)
        {
            // The wizard results are wrapped in types from the sibling VLT adapter namespace, and
            // each is given this device's parser.
            return await Task.Factory.StartNew<IWizardStartStopResult>(() => new VLT.WizardStartStopResult(Connection.WizardService.StartWizard(), _parser),
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public async override Task<IWizardStartStopResult> StopWizardAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew<IWizardStartStopResult>(() => new VLT.WizardStartStopResult(Connection.WizardService.StopWizard(), _parser),
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public async override Task<IWizardPageDescription> GetWizardPageDescriptionAsync(CancellationToken token)
        {
            return await Task.Factory.StartNew<IWizardPageDescription>(() => new VLT.WizardPageDescription(Connection.WizardService.DescribeWizardPage(), _parser),
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public async override Task<bool> ChangeWizardScreenAsync(IWizardPageDescription pageDescription, CancellationToken token, int sleep = 0)
        {
            return await Task.Factory.StartNew(() =>
                                               {
                                                   // The optional pause in milliseconds runs on the
                                                   // task's own thread before the key press is sent, so
                                                   // it does not block the caller.
                                                   if (sleep > 0)
                                                   {
                                                       Thread.Sleep(sleep);
                                                   }

                                                   // Success means the returned key-press status has
                                                   // the KeyPressHandled flag set. Other flags may be
                                                   // set at the same time and do not change the result.
                                                   return Connection.WizardService.NextWizardScreen().HasFlag(global::GARDEZO.Core.Transport.DDCP.Control.KeyPressStatus.KeyPressHandled);
                                               },
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public async override Task<bool> ChangeWizardToPreviousScreenAsync(CancellationToken token)
        {
            // Same rule as for the next screen: true only when KeyPressHandled is among the
            // returned flags.
            return await Task.Factory.StartNew(() => Connection.WizardService.PreviousWizardScreen().HasFlag(global::GARDEZO.Core.Transport.DDCP.Control.KeyPressStatus.KeyPressHandled),
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public async override Task<bool> ChangeWizardParameterValueAsync(int value, CancellationToken token, byte parameterIndex = 1, ushort? arrayIndex = 0, bool isArrayParameter = false)
        {
            // Only array parameters pass arrayIndex on. Otherwise the two-argument call is used
            // and arrayIndex is ignored. By default the call targets parameter index 1 and array
            // index 0, and the result is the call's Ok flag.
            return await Task.Factory.StartNew(() => (isArrayParameter
                                                         ? Connection.WizardService.ChangeWizardParameterValue(value, parameterIndex, arrayIndex)
                                                         : Connection.WizardService.ChangeWizardParameterValue(value, parameterIndex)).Ok,
                                               token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        #endregion Device overrides
    }
}

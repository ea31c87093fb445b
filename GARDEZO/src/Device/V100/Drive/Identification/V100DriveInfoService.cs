/*
 * Collects identification data for a V100 drive as a list of typed DriveInfo entries, and also
 * answers single lookups for a few info types. GetAllInfos creates the list, and
 * GetAllDeviceInformation fills it from four sources: the device data held by the init object,
 * single and batched reads from the cached variable value service, data tables from the cached
 * table service, and the formatter's conversion pairs for the energy unit. Every reference is
 * built once in the constructor. On each full read, five application references are shifted in
 * place to follow the current application number, and that shift is the state kept between calls.
 * Two table helpers turn tables into strings, and most entries whose source is missing or empty
 * are left out rather than added with a null value.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Common.Utils;
using ILogger = GARDEZO.Core.Common.Logger.ILogger;
using GARDEZO.Device.Base.Identification;
using System;

namespace GARDEZO.Device.V100.Drive.Identification
{
    /// <summary>
    /// Implements IDeviceInfoService for this drive. Each instance changes the Module of its own
    /// application references, so it keeps its own applied application number across calls.
    /// </summary>
    public class
        V100DriveInfoService : IDeviceInfoService
    {
        #region Private fields

        /// <summary>
        /// Injected services: tables come from the cached table service, variable values from the
        /// cached variable value service, device identification from the init object, and energy
        /// unit names from the formatter service.
        /// </summary>
        private readonly ICachedDataTableService _cachedDataTableService;
        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly IInitObject _initObject;
        private readonly IExtendedVariableValueFormatterService _variableValueFormatterService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;

        /// <summary>
        /// References to data tables read through the cached table service. The serial and slot
        /// tables are searched with GetDIColValueFromTable, and the control label tables are joined
        /// with ConvertControlInfoTableToString.
        /// </summary>
        private readonly IMtReference _serialNumberTableReference;
        private readonly IMtReference _controlBoardLabelReference;
        private readonly IMtReference _controlModuleLabelReference;
        private readonly IMtReference _controlProductLabelReference;
        private readonly IMtReference _slotCNameReference;
        private readonly IMtReference _slotCSerialReference;
        private readonly IMtReference _slotDNameReference;
        private readonly IMtReference _slotDSerialReference;
        private readonly IMtReference _slotENameReference;
        private readonly IMtReference _slotESerialReference;

        /// <summary>
        /// References to single variable values. The five application references among them are not
        /// fixed, because GetAllDeviceInformation shifts their Module by the current application
        /// number.
        /// </summary>
        private readonly IReference _uuidReference;
        private readonly IReference _currentApplicationNumberReference;
        private readonly IReference _driveNameReference;
        private readonly IReference _descriptionNumberReference;
        private readonly IReference _swPackageIdReference;
        private readonly IReference _swPackageVersionReference;
        private readonly IReference _swPackageRcReference;
        private readonly IReference _swPackageNameReference;
        private readonly IReference _applicationNameReference;
        private readonly IReference _applicationSoftwarePackageReference;
        private readonly IReference _applicationPackageIdReference;
        private readonly IReference _applicationPackageVersionReference;
        private readonly IReference _applicationContactInformationReference;
        private readonly IReference _applicationDescriptionReference;
        private readonly IReference _slotDPackageIdReference;
        private readonly IReference _slotEPackageIdReference;
        private readonly IReference _controlBootVersionReference;
        private readonly IReference _controlBootIdReference;
        private readonly IReference _slotCPackageIdReference;
        private readonly IReference _energyCounterValueReference;
        private readonly IReference _energyCounterUnitReference;
        private readonly IReference _energyCounterFormatReference;
        private readonly IReference _energyUnitConversionPairReference;
        /// <summary>
        /// Application number already added to the Module of the five application references. It
        /// starts at 0, so the references as created in the constructor are the base for
        /// application number 0.
        /// </summary>
        private short _appliedApplicationNumber;
        /// <summary>
        /// Name-based references for the segment label and customer code. They are resolved to
        /// variable references with FindVariableReferences on every full read instead of being
        /// built from numbers.
        /// </summary>
        private readonly IMtnReference _segmentLable = new DeviceReferenceWithName("SegmentLabel", 0, 0);
        private readonly IMtnReference _customerCode = new DeviceReferenceWithName("CustomerCode", 0, 0);

        /// <summary>
        /// Four table references for each of six power units: board label, spare part, module label
        /// and product label. Each is turned into text with ConvertControlInfoTableToString.
        /// </summary>
        private readonly IMtReference _powerUnit1BoardLabelReference;
        private readonly IMtReference _powerUnit1SparePartReference;
        private readonly IMtReference _powerUnit1ModuleLabelReference;
        private readonly IMtReference _powerUnit1ProductLabelReference;
        private readonly IMtReference _powerUnit2BoardLabelReference;
        private readonly IMtReference _powerUnit2SparePartReference;
        private readonly IMtReference _powerUnit2ModuleLabelReference;
        private readonly IMtReference _powerUnit2ProductLabelReference;
        private readonly IMtReference _powerUnit3BoardLabelReference;
        private readonly IMtReference _powerUnit3SparePartReference;
        private readonly IMtReference _powerUnit3ModuleLabelReference;
        private readonly IMtReference _powerUnit3ProductLabelReference;
        private readonly IMtReference _powerUnit4BoardLabelReference;
        private readonly IMtReference _powerUnit4SparePartReference;
        private readonly IMtReference _powerUnit4ModuleLabelReference;
        private readonly IMtReference _powerUnit4ProductLabelReference;
        private readonly IMtReference _powerUnit5BoardLabelReference;
        private readonly IMtReference _powerUnit5SparePartReference;
        private readonly IMtReference _powerUnit5ModuleLabelReference;
        private readonly IMtReference _powerUnit5ProductLabelReference;
        private readonly IMtReference _powerUnit6BoardLabelReference;
        private readonly IMtReference _powerUnit6SparePartReference;
        private readonly IMtReference _powerUnit6ModuleLabelReference;
        private readonly IMtReference _powerUnit6ProductLabelReference;
        /// <summary>
        /// The slot C section is read only when the formatted description number equals this text
        /// exactly. A value with other spacing or formatting does not match.
        /// </summary>
        private const string DeviceWithSlotCDescriptionNumber = "1.4";
        /// <summary>
        /// Column names and row identifiers used by the table helpers. A row is found by its DI
        /// cell and its text is read from the value column; SerialNumberRowName selects the serial
        /// row and NameRowName the name row.
        /// </summary>
        private const string DiColumnName = "DI";
        private const string ValueColumnName = "value";
        private const string SerialNumberRowName = "S";
        private const string NameRowName = "1P";
        /// <summary>
        /// Put between the non-empty values that ConvertControlInfoTableToString joins.
        /// </summary>
        private const string InfoRowSeparator = " ";

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Stores the services and builds every reference once, so each later read reuses the same
        /// reference objects. This matters for the application references, whose Module is later
        /// shifted in place rather than recreated.
        /// </summary>
        public V100DriveInfoService(ICachedDataTableService cachedDataTableService,
            ICachedVariableValueService cachedVariableValueService,
            IInitObject initObject, IExtendedVariableValueFormatterService variableValueFormatterService,
            IReferenceFactory referenceFactory, ILogger logger)
        {
            _cachedDataTableService = cachedDataTableService;
            _cachedVariableValueService = cachedVariableValueService;
            _initObject = initObject;
            _variableValueFormatterService = variableValueFormatterService;
            _referenceFactory = referenceFactory;
            _logger = logger;

            //CachedDataTableReferences
            _serialNumberTableReference = referenceFactory.CreateHmiMtrReference(344, 1505);
            _controlBoardLabelReference = referenceFactory.CreateHmiMtrReference(338, 1501);
            _controlModuleLabelReference = referenceFactory.CreateHmiMtrReference(338, 1503);
            _controlProductLabelReference = referenceFactory.CreateHmiMtrReference(338, 1504);
            _slotCNameReference = referenceFactory.CreateHmiMtrReference(348, 1504);
            _slotCSerialReference = referenceFactory.CreateHmiMtrReference(348, 1501);
            _slotDNameReference = referenceFactory.CreateHmiMtrReference(349, 1504);
            _slotDSerialReference = referenceFactory.CreateHmiMtrReference(349, 1501);
            _slotENameReference = referenceFactory.CreateHmiMtrReference(350, 1504);
            _slotESerialReference = referenceFactory.CreateHmiMtrReference(350, 1501);

            // No Module:
            _uuidReference = referenceFactory.CreateHmiMtrReference(301, 80, 13);
            // Read together with the description number at the start of every full read. Its value
            // decides the shift applied to the application references.
            _currentApplicationNumberReference = referenceFactory.CreateHmiMtrReference(302, 1, 1);
            _driveNameReference = referenceFactory.CreateHmiMtrReference(301, 80, 7);
            _descriptionNumberReference = referenceFactory.CreateHmiMtrReference(301, 80, 6);
            _swPackageIdReference = referenceFactory.CreateHmiIdentifierReference(833);
            _swPackageVersionReference = referenceFactory.CreateHmiIdentifierReference(840);
            _swPackageRcReference = referenceFactory.CreateHmiIdentifierReference(841);
            _swPackageNameReference = referenceFactory.CreateHmiMtrReference(301, 2, 2);

            // Module 0:
            _applicationNameReference = referenceFactory.CreateHmiMtrReference(3, 2, 4);

            // Platform expansion: + number of current application:
            _applicationSoftwarePackageReference = referenceFactory.CreateHmiMtrReference(400, 2, 1);
            // These four and the software package reference above are created for application
            // number 0 and moved later through Module by the application offset. Changing their
            // base here changes every shifted result by the same amount.
            _applicationPackageIdReference = referenceFactory.CreateHmiMtrReference(400, 2, 2);
            _applicationPackageVersionReference = referenceFactory.CreateHmiMtrReference(400, 2, 3);
            _applicationContactInformationReference = referenceFactory.CreateHmiMtrReference(400, 2, 4);
            _applicationDescriptionReference = referenceFactory.CreateHmiMtrReference(400, 2, 5);

            _slotDPackageIdReference = referenceFactory.CreateHmiMtrReference(73, 2, 1);
            _slotEPackageIdReference = referenceFactory.CreateHmiMtrReference(73, 2, 2);
            _controlBootVersionReference = referenceFactory.CreateHmiMtrReference(301, 80, 3);
            _controlBootIdReference = referenceFactory.CreateHmiMtrReference(301, 80, 4);
            _slotCPackageIdReference = referenceFactory.CreateHmiMtrReference(73, 2, 9);

            // The energy counter is split into a value, its unit and a format text applied to the
            // value. The conversion pair reference supplies the names that unit values map to.
            _energyCounterValueReference = referenceFactory.CreateHmiIdentifierReference(2291);
            _energyCounterUnitReference = referenceFactory.CreateHmiIdentifierReference(2305);
            _energyCounterFormatReference = referenceFactory.CreateHmiIdentifierReference(2303);
            _energyUnitConversionPairReference = referenceFactory.CreateHmiMtrReference(303, 3003);

            // Assigned per unit in board, spare part, module, product order.
            // GetAllDeviceInformation adds them in board, module, product, spare part order.
            _powerUnit1BoardLabelReference = referenceFactory.CreateHmiMtrReference(339, 1501);
            _powerUnit1SparePartReference = referenceFactory.CreateHmiMtrReference(339, 1502);
            _powerUnit1ModuleLabelReference = referenceFactory.CreateHmiMtrReference(339, 1503);
            _powerUnit1ProductLabelReference = referenceFactory.CreateHmiMtrReference(339, 1504);
            _powerUnit2BoardLabelReference = referenceFactory.CreateHmiMtrReference(340, 1501);
            _powerUnit2SparePartReference = referenceFactory.CreateHmiMtrReference(340, 1502);
            _powerUnit2ModuleLabelReference = referenceFactory.CreateHmiMtrReference(340, 1503);
            _powerUnit2ProductLabelReference = referenceFactory.CreateHmiMtrReference(340, 1504);
            _powerUnit3BoardLabelReference = referenceFactory.CreateHmiMtrReference(341, 1501);
            _powerUnit3SparePartReference = referenceFactory.CreateHmiMtrReference(341, 1502);
            _powerUnit3ModuleLabelReference = referenceFactory.CreateHmiMtrReference(341, 1503);
            _powerUnit3ProductLabelReference = referenceFactory.CreateHmiMtrReference(341, 1504);
            _powerUnit4BoardLabelReference = referenceFactory.CreateHmiMtrReference(342, 1501);
            _powerUnit4SparePartReference = referenceFactory.CreateHmiMtrReference(342, 1502);
            _powerUnit4ModuleLabelReference = referenceFactory.CreateHmiMtrReference(342, 1503);
            _powerUnit4ProductLabelReference = referenceFactory.CreateHmiMtrReference(342, 1504);
            _powerUnit5BoardLabelReference = referenceFactory.CreateHmiMtrReference(343, 1501);
            _powerUnit5SparePartReference = referenceFactory.CreateHmiMtrReference(343, 1502);
            _powerUnit5ModuleLabelReference = referenceFactory.CreateHmiMtrReference(343, 1503);
            _powerUnit5ProductLabelReference = referenceFactory.CreateHmiMtrReference(343, 1504);
            _powerUnit6BoardLabelReference = referenceFactory.CreateHmiMtrReference(344, 1501);
            _powerUnit6SparePartReference = referenceFactory.CreateHmiMtrReference(344, 1502);
            _powerUnit6ModuleLabelReference = referenceFactory.CreateHmiMtrReference(344, 1503);
            _powerUnit6ProductLabelReference = referenceFactory.CreateHmiMtrReference(344, 1504);
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Returns a new list on each call, filled by GetAllDeviceInformation. Most entries appear
        /// only when their source could be read, so callers cannot rely on a fixed count or
        /// position.
        /// </summary>
        public IList<IDeviceInfo>
            GetAllInfos()
        {
            IList<IDeviceInfo> infoList = new List<IDeviceInfo>();

            GetAllDeviceInformation(ref infoList);

            return infoList;
        }
        /// <summary>
        ///     Get info by type from drive. Not all types are readable from drive and not all types are same as in Info.xml because
        ///     some Drive Info read from WINDRIVE information.
        /// </summary>
        public string GetInfo(DeviceInfoType type)
        {
            IServiceReturn<IVariableValue> returnValue;
            IList<IVariableValue> values;
            // Only four info types are handled. Every other type leaves the switch and reaches the
            // exception at the end.
            switch (type)
            {
                // Returns null when the cached read is not Ok instead of throwing, so a caller
                // sees an unreadable name as null.
                case DeviceInfoType.DriveName:
                    returnValue = _cachedVariableValueService.GetCachedVariableValue(_driveNameReference);
                    if(!returnValue.Ok)
                        return null;
                    return returnValue.Value.GetFormattedValue();
                case DeviceInfoType.DriveSerialNumber:
                    // The serial from the system software device data is preferred. The serial
                    // table is consulted only when that structure is null or its serial is empty.
                    IIdentificationStructure idStructure = GetIdentificationStructure(TypeOfDevice.SystemSoftware);
                    if (idStructure == null || string.IsNullOrEmpty(idStructure.SerialNumber))
                    {
                        // Looks up the SerialNumberRowName row in the serial table and returns its
                        // value text, or null when no such row has a non-empty value.
                        string serialNumberTableSerialValue =
                            GetDIColValueFromTable(
                                _cachedDataTableService.GetCachedTable(_serialNumberTableReference),
                                SerialNumberRowName);
                        if (serialNumberTableSerialValue != null) return serialNumberTableSerialValue;
                    }
                    else { return idStructure.SerialNumber; }
                    // Reached only when the fallback table gave no usable serial.
                    return null;
                case DeviceInfoType.EnergyCounterValue:
                {
                    // The order matters: index 0 is the format reference and index 1 the value.
                    // The value is therefore formatted with the format's own formatted text, as
                    // GetAllDeviceInformation does for the same entry.
                    var refs = new[] {_energyCounterFormatReference, _energyCounterValueReference};
                    values = _cachedVariableValueService.GetVariableValues(refs).Value;
                    return values[1].GetFormattedValue(values[0].GetFormattedValue());
                }
                case DeviceInfoType.EnergyCounterUnit:
                {
                   // Reads a single unit value, whose number is then matched against the
                   // formatter's conversion pairs for the unit.
                   values = _cachedVariableValueService.GetVariableValues((new[] {_energyCounterUnitReference})).Value;

                    var conversionPairs =
                        _variableValueFormatterService.GetConversionPairs(_energyUnitConversionPairReference);

                    foreach (var conversionPair in conversionPairs)
                    {
                        // ValueAsDouble is cast to int, which drops the fraction, so a unit value
                        // of 3.9 matches a pair whose Value is 3. The first matching pair's name
                        // is returned, and null is returned when none matches.
                        if (conversionPair.Value == (int) values[0].ValueAsDouble)
                            return conversionPair.Name;
                    }
                    return null;
                }
            }
            // Info types outside the four cases above are not served by this method.
            throw new NotImplementedException("Getting info by type not supported yet!");
        }

        #endregion Public methods

        #region Private  methods

        /// <summary>
        /// Fills data in a fixed order: device type entries, then the description number, then
        /// label and software entries from one batched read, then the energy counter, UUID, drive
        /// serial, control labels, slot C when the description number matches, slots D and E, and
        /// power units 1 to 6. Running it also updates the applied application number and the
        /// application references, so it changes what later calls read.
        /// </summary>
        private void GetAllDeviceInformation(ref IList<IDeviceInfo> data)
        {
            // Device data of the system software. When it is unavailable, the two type entries are
            // skipped and the serial falls back to the serial table further down.
            IIdentificationStructure idStructure = GetIdentificationStructure(TypeOfDevice.SystemSoftware);
            if (idStructure != null)
            {
                // Added whenever the structure exists, because only the structure itself is
                // checked, not WelvoviaCode.
                data.Add(new DriveInfo(DeviceInfoType.DriveType, idStructure.WelvoviaCode));
                data.Add(new DriveInfo(DeviceInfoType.M_DeviceType, idStructure.DeviceType.ToString()));
            }
            // Defaults used when the batched read gives no value: application number 0 and no
            // description number. A null description number also means the slot C section is
            // skipped.
            short current_application_number = 0;
            string descriptionNumber = null;
            // The code reads the results by position, application number first and description
            // number second, and treats a null entry as a value that could not be read.
            IList<IVariableValue> values =
                _cachedVariableValueService.GetCachedVariableValues(new[]
                {
                    _currentApplicationNumberReference,
                    _descriptionNumberReference
                });
            // The number arrives as a double and is cast to short, which drops any fraction, so
            // 2.7 becomes 2.
            if (values[0] != null)
                current_application_number = (short) values[0].ValueAsDouble;
            if (values[1] != null)
            {
                descriptionNumber = values[1].GetFormattedValue();
                data.Add(new DriveInfo(DeviceInfoType.M_DescriptionNumber, descriptionNumber));
            }

            //this is what is needed to identify the system software package currently running (needed if several applications installe)
            short applicationOffset = (short)(current_application_number - _appliedApplicationNumber);
            // Only the difference to the number already applied is added, so repeated reads with
            // the same application leave the references where they are. Example: a first read with
            // application 2 gives offset 2 - 0 = 2, and each Module rises by 2. A later read with
            // application 5 gives 5 - 2 = 3, for a total of 5. An unreadable number counts as 0
            // and moves them back to the base. The field and the Modules must change together, or
            // the next difference starts from the wrong base.
            _appliedApplicationNumber = current_application_number;
            _applicationSoftwarePackageReference.Module += applicationOffset;
            _applicationPackageIdReference.Module += applicationOffset;
            _applicationPackageVersionReference.Module += applicationOffset;
            _applicationContactInformationReference.Module += applicationOffset;
            _applicationDescriptionReference.Module += applicationOffset;

            var refs = new List<IReference>();

            // Customer code comes first and segment label second. The read loop below relies on
            // this order when it takes the values at indexes 0 and 1.
            var labelReferences = new List<IMtnReference>()
            {
                _customerCode,
                _segmentLable
            };

            // When the names cannot be resolved, no label references are added, and the reading
            // below starts at the drive name instead of the customer code.
            var variableReferences = _cachedVariableValueService.FindVariableReferences(labelReferences);
            if (variableReferences.Ok)
            {
                refs.Add(variableReferences.Value[0]);
                refs.Add(variableReferences.Value[1]);
            }

            // The order of this array must match the order of the checks below, because values are
            // read by position with a running index. Inserting or moving a reference here without
            // moving its check shifts every later entry onto the wrong info type.
            refs.AddRange(new []
            {
             _driveNameReference,
             _swPackageIdReference,
             _swPackageVersionReference,
             _swPackageRcReference,
             _swPackageNameReference,
             _applicationNameReference,
             // Platform expansion: + current application number:
             _applicationSoftwarePackageReference,
             _applicationPackageIdReference,
             _applicationPackageVersionReference,
             _applicationContactInformationReference,
             _applicationDescriptionReference,
             _slotDPackageIdReference,
             _slotEPackageIdReference,
             _controlBootVersionReference,
             _controlBootIdReference,
             _energyCounterFormatReference,
             _energyCounterUnitReference,
             _energyCounterValueReference
            });

            //add values from reference list
            values =
                _cachedVariableValueService.GetVariableValues(refs).Value;

            // Starts at -1 because each check pre-increments before reading. With both labels
            // resolved, refs holds 2 + 18 = 20 references and the energy value sits at index 19;
            // without them it holds 18 and the energy value sits at index 17.
            int i = -1;

            if (variableReferences.Ok)
            {
                // Each check advances the index even when its value is null, so a missing value
                // skips only its own entry and the later positions stay aligned.
                if (values[++i] != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.M_CustomerCode, values[i].GetFormattedValue()));
                }
                if (values[++i] != null)
                    data.Add(new DriveInfo(DeviceInfoType.M_SegmentLabel, values[i].GetFormattedValue()));
            }

            if(values[++i] !=  null)
                data.Add(new DriveInfo(DeviceInfoType.DriveName, values[i].GetFormattedValue()));

            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SWPackageId, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SWPackageVersion, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SoftwarePackageRc, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SoftwarePackageName, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationName, values[i].GetFormattedValue()));
            // The five application entries read the references shifted above, so they describe the
            // application whose number was read at the start of this call.
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationSoftwarePackage, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationPackageID, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationPackageVersion, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationContactInformation, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ApplicationDescription, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SlotDPackageId, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_SlotEPackageId, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ControlBootVersion, values[i].GetFormattedValue()));
            if (values[++i] != null)
                data.Add(new DriveInfo(DeviceInfoType.M_ControlBootID, values[i].GetFormattedValue()));

            // The last three slots are, in refs order, the energy counter format, unit and value.
            // The format's formatted text is passed as the format for the value. Like the
            // entries above, an entry whose values are missing is left out.
            var energyRegistryFormat = values[++i];
            // The unit value is not added directly. It is only used below to pick a name from the
            // conversion pairs.
            var energyUnit = values[++i];
            var energyValue = values[++i];
            if (energyValue != null && energyRegistryFormat != null)
                data.Add(new DriveInfo(DeviceInfoType.EnergyCounterValue,  energyValue.GetFormattedValue(energyRegistryFormat.GetFormattedValue())));

            // The conversion pairs are fetched even when the unit value is null. In that case no
            // pair matches and no unit entry is added.
            var conversionPairs = _variableValueFormatterService.GetConversionPairs(_energyUnitConversionPairReference);

            //find energy conversion pair
            foreach (var conversionPair in conversionPairs)
            {
                // Here the unit is compared as a double without dropping the fraction, unlike
                // GetInfo, so a unit value of 3.9 does not match a pair whose Value is 3. Only the
                // first matching pair is added.
                if (energyUnit != null && conversionPair.Value == energyUnit.ValueAsDouble)
                {
                    data.Add(new DriveInfo(DeviceInfoType.EnergyCounterUnit, conversionPair.Name));
                    break;
                }
            }

            //read UUID
            {
                // The UUID is read on its own rather than in the batch, so it is skipped only when
                // its own cached read is not Ok.
                IServiceReturn<IVariableValue> returnValue =_cachedVariableValueService.GetCachedVariableValue(_uuidReference);
                if (returnValue.Ok)
                    data.Add(new DriveInfo(DeviceInfoType.M_UUID, returnValue.Value.GetFormattedValue()));
            }

            // Request Drive serial number  from windrive read in the device scanning
            // Serial is in two places reported by windrive

            if (idStructure == null || string.IsNullOrEmpty(idStructure.SerialNumber))
            {
                string serialNumberTableSerialValue =
                    GetDIColValueFromTable(_cachedDataTableService.GetCachedTable(_serialNumberTableReference),
                        SerialNumberRowName);

                // The table path adds a serial only when a SerialNumberRowName row with a
                // non-empty value exists. When the device data has a serial, that serial is used
                // and the table is not read.
                if (serialNumberTableSerialValue != null)
                    data.Add(new DriveInfo(DeviceInfoType.DriveSerialNumber, serialNumberTableSerialValue));
            }
            else
                data.Add(new DriveInfo(DeviceInfoType.DriveSerialNumber, idStructure.SerialNumber));

            //request info of ui slot
            {
                // Each control label table is joined into one space-separated string. A table that
                // is null or holds no non-empty value adds no entry.
                string stringTableValue = ConvertControlInfoTableToString(
                    _cachedDataTableService.GetCachedTable(_controlBoardLabelReference));
                if (stringTableValue != null)
                    data.Add(new DriveInfo(DeviceInfoType.M_ControlBoardLabel, stringTableValue));
                stringTableValue = ConvertControlInfoTableToString(
                    _cachedDataTableService.GetCachedTable(_controlModuleLabelReference));
                if (stringTableValue != null)
                   data.Add(new DriveInfo(DeviceInfoType.M_ControlModuleLabel, stringTableValue));
                stringTableValue = ConvertControlInfoTableToString(
                    _cachedDataTableService.GetCachedTable(_controlProductLabelReference));
                if (stringTableValue != null)
                    data.Add(new DriveInfo(DeviceInfoType.M_ControlProductLabel, stringTableValue));
                #region request info of slot C with option cards
                // Slot C entries are added only for the description number held in
                // DeviceWithSlotCDescriptionNumber. When the description number was not read it is
                // null, and the section is skipped.
                if (descriptionNumber == DeviceWithSlotCDescriptionNumber)
                {
                    // The slot C package id is read on its own here, so it is never requested for
                    // other description numbers.
                    IServiceReturn<IVariableValue> returnValue = _cachedVariableValueService.GetCachedVariableValue(_slotCPackageIdReference);
                    if (returnValue.Ok)
                        data.Add(new DriveInfo(DeviceInfoType.M_SlotCPackageId, returnValue.Value.GetFormattedValue()));

                    // Name and serial come from two separate slot C tables, each searched for its
                    // own row: NameRowName in the name table and SerialNumberRowName in the serial
                    // table.
                    stringTableValue = GetDIColValueFromTable(
                        _cachedDataTableService.GetCachedTable(_slotCNameReference),
                        NameRowName);
                    if (stringTableValue != null)
                        data.Add(new DriveInfo(DeviceInfoType.M_SlotCName, stringTableValue));

                    stringTableValue = GetDIColValueFromTable(
                        _cachedDataTableService.GetCachedTable(_slotCSerialReference),
                        SerialNumberRowName);
                    if (stringTableValue != null)
                        data.Add(new DriveInfo(DeviceInfoType.M_SlotCSerial, stringTableValue));
                }
                #endregion request info of slot C with option cards
                {
                    // Slots D and E and all six power units are read for every device. The nested
                    // blocks only limit the scope of their variables and apply no condition.
                    string stringTableValue2 = GetDIColValueFromTable(
                        _cachedDataTableService.GetCachedTable(_slotDNameReference),
                        NameRowName);
                    if (stringTableValue2 != null)
                        data.Add(new DriveInfo(DeviceInfoType.M_SlotDName, stringTableValue2));

                    stringTableValue2 = GetDIColValueFromTable(
                        _cachedDataTableService.GetCachedTable(_slotDSerialReference),
                        SerialNumberRowName);
                    if (stringTableValue2 != null)
                        data.Add(new DriveInfo(DeviceInfoType.M_SlotDSerial, stringTableValue2));
                    #region request info of slot E with option cards
                    {
                        string stringTableValue3 = GetDIColValueFromTable(
                            _cachedDataTableService.GetCachedTable(_slotENameReference),
                            NameRowName);
                        if (stringTableValue3 != null)
                            data.Add(new DriveInfo(DeviceInfoType.M_SlotEName, stringTableValue3));

                        stringTableValue3 = GetDIColValueFromTable(
                            _cachedDataTableService.GetCachedTable(_slotESerialReference),
                            SerialNumberRowName);
                        if (stringTableValue3 != null)
                            data.Add(new DriveInfo(DeviceInfoType.M_SlotESerial, stringTableValue3));

                        {
                            // For each power unit the entries are added as board label, module
                            // label, product label and spare part, each only when its table yields
                            // text.
                            string stringTableValue4 = ConvertControlInfoTableToString(
                                _cachedDataTableService.GetCachedTable(_powerUnit1BoardLabelReference));
                            if (stringTableValue4 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power1_BoardLabel,
                                    stringTableValue4));
                            stringTableValue4 = ConvertControlInfoTableToString(
                                _cachedDataTableService.GetCachedTable(_powerUnit1ModuleLabelReference));
                            if (stringTableValue4 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power1_ModuleLabel,
                                    stringTableValue4));
                            stringTableValue4 = ConvertControlInfoTableToString(
                                _cachedDataTableService.GetCachedTable(_powerUnit1ProductLabelReference));
                            if (stringTableValue4 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power1_ProductLabel,
                                    stringTableValue4));
                            stringTableValue4 = ConvertControlInfoTableToString(
                                _cachedDataTableService.GetCachedTable(_powerUnit1SparePartReference));
                            if (stringTableValue4 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power1_SparePart, stringTableValue4));
                        }

                        {
                            // Power unit 2 reads the same four kinds of table as unit 1 and adds
                            // them in the same order.
                            string stringTableValue5 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit2BoardLabelReference));
                            if (stringTableValue5 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power2_BoardLabel,
                                    stringTableValue5));
                            stringTableValue5 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit2ModuleLabelReference));
                            if (stringTableValue5 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power2_ModuleLabel,
                                    stringTableValue5));
                            stringTableValue5 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit2ProductLabelReference));
                            if (stringTableValue5 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power2_ProductLabel,
                                    stringTableValue5));
                            stringTableValue5 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit2SparePartReference));
                            if (stringTableValue5 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power2_SparePart, stringTableValue5));
                        }
                        #region request power Unit 3 info
                        {
                            // Power unit 3 follows the same four-table pattern and order.
                            string stringTableValue6 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit3BoardLabelReference));
                            if (stringTableValue6 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power3_BoardLabel,
                                    stringTableValue6));
                            stringTableValue6 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit3ModuleLabelReference));
                            if (stringTableValue6 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power3_ModuleLabel,
                                    stringTableValue6));
                            stringTableValue6 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit3ProductLabelReference));
                            if (stringTableValue6 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power3_ProductLabel,
                                    stringTableValue6));
                            stringTableValue6 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit3SparePartReference));
                            if (stringTableValue6 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power3_SparePart, stringTableValue6));
                        }
                        #endregion
                        #region request power Unit 4 info
                        {
                            // Power unit 4 follows the same four-table pattern and order.
                            string stringTableValue7 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit4BoardLabelReference));
                            if (stringTableValue7 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power4_BoardLabel,
                                    stringTableValue7));
                            stringTableValue7 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit4ModuleLabelReference));
                            if (stringTableValue7 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power4_ModuleLabel,
                                    stringTableValue7));
                            stringTableValue7 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit4ProductLabelReference));
                            if (stringTableValue7 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power4_ProductLabel,
                                    stringTableValue7));
                            stringTableValue7 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit4SparePartReference));
                            if (stringTableValue7 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power4_SparePart, stringTableValue7));
                        }
                        #endregion
                        #region request power Unit 5 info
                        {
                            // Power unit 5 follows the same four-table pattern and order.
                            string stringTableValue8 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit5BoardLabelReference));
                            if (stringTableValue8 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power5_BoardLabel,
                                    stringTableValue8));
                            stringTableValue8 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit5ModuleLabelReference));
                            if (stringTableValue8 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power5_ModuleLabel,
                                    stringTableValue8));
                            stringTableValue8 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit5ProductLabelReference));
                            if (stringTableValue8 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power5_ProductLabel,
                                    stringTableValue8));
                            stringTableValue8 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit5SparePartReference));
                            if (stringTableValue8 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power5_SparePart, stringTableValue8));
                        }
                        #endregion
                        #region request power Unit 6 info
                        {
                            // Power unit 6 follows the same four-table pattern and order.
                            string stringTableValue9 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit6BoardLabelReference));
                            if (stringTableValue9 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power6_BoardLabel,
                                    stringTableValue9));
                            stringTableValue9 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit6ModuleLabelReference));
                            if (stringTableValue9 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power6_ModuleLabel,
                                    stringTableValue9));
                            stringTableValue9 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit6ProductLabelReference));
                            if (stringTableValue9 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power6_ProductLabel,
                                    stringTableValue9));
                            stringTableValue9 =
                                ConvertControlInfoTableToString(
                                    _cachedDataTableService.GetCachedTable(_powerUnit6SparePartReference));
                            if (stringTableValue9 != null)
                                data.Add(new DriveInfo(DeviceInfoType.M_Power6_SparePart, stringTableValue9));
                        }
                        #endregion
                    }
                    #endregion request info of slot E with option cards
                }
            }
        }
        

        /// <summary>
        ///     Gets table value from data table when identifier is at first column field.
        /// </summary>
        private string GetDIColValueFromTable(IDataTable table, string identifier)
        {
            // Returns null at once for a table with no rows or with no DI column, before any row
            // is inspected.
            if (table.Rows.Count == 0 || !table.Columns.Contains(DiColumnName))
                return null;
            foreach (var dataTableRow in table.Rows)
            {
                // The DI cell is compared with Equals on the cell object, so a match needs a cell
                // equal to the identifier string. Rows are scanned in table order.
                if (dataTableRow[DiColumnName].Equals(identifier))
                {
                    // A matching row with an empty value does not end the search; the loop moves
                    // on, and the first later row with the same identifier and a non-empty value
                    // wins. Example: an S row with an empty value followed by an S row holding a
                    // serial returns the second row's serial.
                    if (!string.IsNullOrEmpty(dataTableRow[ValueColumnName].ToString()))
                        return dataTableRow[ValueColumnName].ToString();
                }
            }
            // Reached when no matching row has a non-empty value.
            return null;
        }

        /// <summary>
        /// Joins the non-empty value cells of all rows into one string, in row order, with
        /// InfoRowSeparator between them. Example: values A, empty and B give "A B". A null table,
        /// a table with no rows, or one with only empty values gives null, never an empty string.
        /// </summary>
        private string ConvertControlInfoTableToString(IDataTable table)
        {
            var rowValues = string.Empty;
            if (table != null)
            {
                foreach (IDataTableRow row in table.Rows)
                {
                    // Rows without a value column are skipped rather than failing, and cells whose
                    // text is empty add nothing.
                    if (row.Contains(ValueColumnName) && !string.IsNullOrEmpty(row[ValueColumnName].ToString()))
                    {
                        // The separator is added only before the second and later values, so no
                        // separator is placed at the start or end of the result.
                        if (!string.IsNullOrEmpty(rowValues))
                            rowValues = rowValues + InfoRowSeparator;
                        // Appends the cell object itself, which string concatenation turns into
                        // text through its ToString, the same text checked for emptiness above.
                        rowValues += row[ValueColumnName];
                    }
                }
            }
            // An empty result becomes null, so callers need one null check to skip the entry.
            return !string.IsNullOrEmpty(rowValues) ? rowValues : null;
        }

        /// <summary>
        /// Asks the init object for device data of the given type and returns null when that call
        /// reports failure. The device status it also returns is not used here.
        /// </summary>
        private IIdentificationStructure GetIdentificationStructure(TypeOfDevice typeOfDevice)
        {
            IIdentificationStructure idStructure;
            short deviceStat;
            if (!_initObject.GetDeviceData(typeOfDevice, out idStructure, out deviceStat))
                return null;
            return idStructure;
        }

        #endregion Private  methods
    }
}

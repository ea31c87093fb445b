/*
 * Collects identification data from an NX drive and returns it either as a full list of typed info
 * entries or as a single string for one requested info type. Every value is read through the
 * injected init object, system-variable object, application-name object and cached variable
 * service. GetAllInfos walks power unit state, hardware units and cards, firmware interface,
 * software package, option card slots, applications and counters in a fixed order, while GetInfo
 * reads only what the requested type needs. Both paths use GetPowerUnitState to choose between
 * current and previous power unit records, and GetIdentificationStructure, which turns a failed
 * read into null. Structures that cannot be read are skipped rather than reported, so the length
 * of the list depends on what the drive returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GARDEZO.Core;
using GARDEZO.Core.Common;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Identification;
using GARDEZO.Device.Base.Transport;

namespace GARDEZO.Device.NXBase.Drive.Identification
{
    /// <summary>
    /// Stateless apart from the per-application cache in _appInfos, which only GetInfo fills; every
    /// other value is read from the device objects again on each call.
    /// </summary>
    public class NXDriveInfoService : IDeviceInfoService
    {
        private readonly DeviceType _deviceType;

        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly InitObject _initObject;
        private readonly ISystemVariableObject _systemVariableObject;
        private readonly IApplicationNameObject _applicationNameObject;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;

        /// <summary>
        /// Filled lazily by GetApplicationInfo and never cleared, so an application's id and
        /// revisions are read at most once per instance through GetInfo. Only non-null reads are
        /// stored, so a failed read is retried on the next request.
        /// </summary>
        private Dictionary<byte, IApplicationInfoStructure> _appInfos = new Dictionary<byte, IApplicationInfoStructure>();
        
        // Endianness used when reading bit values
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Compared with the SystemSoftware WelvoviaCode in GetAllDeviceInformation; on a match the
        /// option card slots are reported with the remapped two-slot layout instead of slots A to
        /// E.
        /// </summary>
        private const string NxlType = "NXL";

        /// <summary>
        /// Protected and not readonly, so a derived class can point these at other HMI indexes.
        /// Both are read through ReadFirmwareVariableWithIndex and appear together in the
        /// NX_PowerUnit text as "(unitSize,voltageSize)".
        /// </summary>
        protected short IndexOfUnitSizeIndex = 563;
        protected short IndexOfVoltageSizeIndex = 565;

        /// <summary>
        /// Only stores the collaborators; no device traffic happens until GetAllInfos or GetInfo is
        /// called. isLittleEndian affects only how GetSystemSoftware decodes the item number from
        /// ExtraData.
        /// </summary>
        public NXDriveInfoService(DeviceType deviceType, ICachedVariableValueService cachedVariableValueService, InitObject initObject,
            ISystemVariableObject systemVariableObject, IApplicationNameObject applicationNameObject, IReferenceFactory referenceFactory, ILogger logger, bool isLittleEndian = false)
        {
            _deviceType = deviceType;
            _cachedVariableValueService = cachedVariableValueService;
            _initObject = initObject;
            _systemVariableObject = systemVariableObject;
            _applicationNameObject = applicationNameObject;
            _referenceFactory = referenceFactory;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        /// <summary>
        /// Builds a new list on every call, so repeated calls each read the device again and never
        /// share entries.
        /// </summary>
        public IList<IDeviceInfo> GetAllInfos()
        {
            IList<IDeviceInfo> data = new List<IDeviceInfo>();
            // The helper appends to the list in place; the order of entries is the order in which
            // GetAllDeviceInformation adds them.
            GetAllDeviceInformation(ref data);
            return data;
        }

        /// <summary>
        /// Returns null whenever the underlying read fails or the structure is missing. Types
        /// without a case here, such as NX_PowerUnitStatus or the slot entries, throw
        /// NotImplementedException and are available only through GetAllInfos.
        /// </summary>
        public string GetInfo(DeviceInfoType type)
        {
            switch (type)
            {
                // Both connected states read the current PowerUnit record and the not-connected
                // state reads PreviousPowerUnit. Unlike GetAllDeviceInformation, this returns the
                // structure's SerialNumber without checking ExtraDataRev or whether a star adapter
                // card is present.
                case DeviceInfoType.DriveSerialNumber:
                    IIdentificationStructure puIs = null;
                    switch (GetPowerUnitState())
                    {
                        case PowerUnitState.PowerUnitIsConnected:
                        case PowerUnitState.PowerUnitWasConnectedPreviously:
                            puIs = GetIdentificationStructure(TypeOfDevice.PowerUnit);
                            break;
                        case PowerUnitState.PowerUnitIsNotConnected:
                            puIs = GetIdentificationStructure(TypeOfDevice.PreviousPowerUnit);
                            break;
                    }
                    // A state that matches none of the cases leaves puIs null as well, so that
                    // also yields null.
                    if (puIs == null)
                    {
                        return null;
                    }
                    return puIs.SerialNumber;
                case DeviceInfoType.NX_VCNName:
                    // The status code from the init object is ignored; only the boolean result
                    // decides between the package name and null.
                    if (!_initObject.GetSoftwarePackageName(out var packageName, out var ret))
                    {
                        return null;
                    }
                    return packageName;                
                case DeviceInfoType.NX_Application_CurrentApplication:
                    // Only the application number is used; it is returned in decimal, for example
                    // application 3 gives "3".
                    if (!_initObject.GetActiveApplication(out var appNumber, out _, out ret))
                    {
                        return null;
                    }
                    return appNumber.ToString();
                // Application numbers 1 to 10 go through the cached GetApplicationInfo, so asking
                // for the id, application revision and parameter revision of one application reads
                // the device once.
                case DeviceInfoType.NX_Application1_Id:
                    return GetApplicationId(1);
                case DeviceInfoType.NX_Application2_Id:
                    return GetApplicationId(2);
                case DeviceInfoType.NX_Application3_Id:
                    return GetApplicationId(3);
                case DeviceInfoType.NX_Application4_Id:
                    return GetApplicationId(4);
                case DeviceInfoType.NX_Application5_Id:
                    return GetApplicationId(5);
                case DeviceInfoType.NX_Application6_Id:
                    return GetApplicationId(6);
                case DeviceInfoType.NX_Application7_Id:
                    return GetApplicationId(7);
                case DeviceInfoType.NX_Application8_Id:
                    return GetApplicationId(8);
                case DeviceInfoType.NX_Application9_Id:
                    return GetApplicationId(9);
                case DeviceInfoType.NX_Application10_Id:
                    return GetApplicationId(10);
                // Parameter revisions use default formatting without padding, so 5 gives "5",
                // while application revisions are padded.
                case DeviceInfoType.NX_Application1_ParameterRevision:
                    return GetParameterRevision(1);                
                case DeviceInfoType.NX_Application2_ParameterRevision:
                    return GetParameterRevision(2);
                case DeviceInfoType.NX_Application3_ParameterRevision:
                    return GetParameterRevision(3);
                case DeviceInfoType.NX_Application4_ParameterRevision:
                    return GetParameterRevision(4);
                case DeviceInfoType.NX_Application5_ParameterRevision:
                    return GetParameterRevision(5);
                case DeviceInfoType.NX_Application6_ParameterRevision:
                    return GetParameterRevision(6);
                case DeviceInfoType.NX_Application7_ParameterRevision:
                    return GetParameterRevision(7);
                case DeviceInfoType.NX_Application8_ParameterRevision:
                    return GetParameterRevision(8);
                case DeviceInfoType.NX_Application9_ParameterRevision:
                    return GetParameterRevision(9);
                case DeviceInfoType.NX_Application10_ParameterRevision:
                    return GetParameterRevision(10);

                // Application Revision
                case DeviceInfoType.NX_Application1_ApplicationRevision:
                    // Zero-padded to two digits by GetApplicationRevision, so a revision of 5
                    // gives "05".
                    return GetApplicationRevision(1);
                case DeviceInfoType.NX_Application2_ApplicationRevision:
                    return GetApplicationRevision(2);
                case DeviceInfoType.NX_Application3_ApplicationRevision:
                    return GetApplicationRevision(3);
                case DeviceInfoType.NX_Application4_ApplicationRevision:
                    return GetApplicationRevision(4);
                case DeviceInfoType.NX_Application5_ApplicationRevision:
                    return GetApplicationRevision(5);
                case DeviceInfoType.NX_Application6_ApplicationRevision:
                    return GetApplicationRevision(6);
                case DeviceInfoType.NX_Application7_ApplicationRevision:
                    return GetApplicationRevision(7);
                case DeviceInfoType.NX_Application8_ApplicationRevision:
                    return GetApplicationRevision(8);
                case DeviceInfoType.NX_Application9_ApplicationRevision:
                    return GetApplicationRevision(9);
                case DeviceInfoType.NX_Application10_ApplicationRevision:
                    return GetApplicationRevision(10);
                case DeviceInfoType.DriveType:
                    // The WelvoviaCode of the SystemSoftware structure is the same value
                    // GetAllDeviceInformation compares with NxlType.
                    var ssu = GetIdentificationStructure(TypeOfDevice.SystemSoftware);
                    if (ssu != null)
                    {
                        return ssu.WelvoviaCode;
                    }
                    return null;
                case DeviceInfoType.NX_FirmwareInterface:
                    // The raw value of system variable 27 is divided by 100 and printed with the
                    // invariant culture, so a raw 205 becomes "2.05" whatever the machine's
                    // locale. GetAllDeviceInformation computes NX_FirmwareInterface the same way;
                    // keep the two in step.
                    if (_systemVariableObject.GetVariableByIndex(27, out var protocolVariable))
                    {
                       return (protocolVariable.ValueAsDouble / 100).ToString(CultureInfo.InvariantCulture);
                    }
                    return null;
                default:
                    // Reached for every info type not handled above.
                    throw new NotImplementedException($"Getting info type {type} independently not supported yet!");
            }
        }
      
        /// <summary>
        /// Checks the cache first and only calls ReadApplicationInfo on a miss. A null read is
        /// returned without being stored.
        /// </summary>
        private IApplicationInfoStructure GetApplicationInfo(byte number)
        {
            if (_appInfos.ContainsKey(number))
            {
                return _appInfos[number];
            }
            IApplicationInfoStructure data = _applicationNameObject.ReadApplicationInfo(number);
            if (data != null)
            {
                // The assignment expression both stores the entry and returns it.
                return _appInfos[number] = data;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the application cannot be read, for example a number past the last
        /// installed application.
        /// </summary>
        private string GetApplicationId(byte number)
        {
            var appInfo = GetApplicationInfo(number);
            if (appInfo != null)
            {
                return appInfo.Id;
            }
            return null;
        }

        /// <summary>
        /// "D2" pads to at least two digits: 7 gives "07" and 123 stays "123".
        /// </summary>
        private string GetApplicationRevision(byte number)
        {
            var appInfo = GetApplicationInfo(number);
            if (appInfo != null)
            {
                return appInfo.Application_Revision.ToString("D2");
            }
            return null;
        }

        /// <summary>
        /// Unlike the application revision, no padding is applied here.
        /// </summary>
        private string GetParameterRevision(byte number)
        {
            var appInfo = GetApplicationInfo(number);
            if (appInfo != null)
            {
                return appInfo.Parameter_Revision.ToString();
            }
            return null;
        }

        /// <summary>
        /// Appends entries in a fixed order: power unit status, star adapter card, system software,
        /// control unit and card, power units, firmware interface, software package name, option
        /// slots, applications, current application, energy counter and operating time. Each
        /// section is skipped when its read fails, so later sections do not depend on earlier ones
        /// succeeding, except that the slot layout depends on the SystemSoftware type.
        /// </summary>
        private void GetAllDeviceInformation(ref IList<IDeviceInfo> data)
        {
            PowerUnitState powerUnitState = GetPowerUnitState();

            // The only entry added unconditionally, and always the first one in the list.
            data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnitStatus, powerUnitState.ToString()));

            // StarAdapterCard
            var saC = GetIdentificationStructure(TypeOfDevice.StarAdapterCard);
            // Whether this structure can be read also decides below between the single power unit
            // layout and the star layout with two power units.
            if (saC != null)
            {
                data.Add(new DriveInfo(DeviceInfoType.NX_StarAdapterCardSerialNumber, saC.SerialNumber));
            }

            // SystemSoftware

            var ssu = GetIdentificationStructure(TypeOfDevice.SystemSoftware);

            // Stays null when SystemSoftware cannot be read; null is not equal to NxlType, so the
            // option cards then fall back to the five-slot layout.
            string type = null;
            if (ssu != null)
            {
                type = ssu.WelvoviaCode;
                data.Add(new DriveInfo(DeviceInfoType.DriveType, type));
                // ssu is known to be non-null here, so GetSystemSoftware always takes its decoding
                // path on this call.
                data.Add(GetSystemSoftware(ssu));
            }

            // ControlUnit
            var cu = GetIdentificationStructure(TypeOfDevice.ControlUnit);
            if (cu != null)
            {
                // Control unit code, serial number and test date are added together or not at all.
                data.Add(new DriveInfo(DeviceInfoType.NX_ControlUnit, cu.WelvoviaCode));
                data.Add(new DriveInfo(DeviceInfoType.NX_ControlUnitSerialNumber, cu.SerialNumber));
                data.Add(new DriveInfo(DeviceInfoType.NX_ControlUnitTestDate, cu.TestDate));
            }

            // ControlCard
            cu = GetIdentificationStructure(TypeOfDevice.ControlCard);
            if (cu != null)
            {
                data.Add(new DriveInfo(DeviceInfoType.NX_ControlCardSerialNumber, cu.SerialNumber));
                data.Add(new DriveInfo(DeviceInfoType.NX_ControlCardTestDate, cu.TestDate));
            }

            // Read before the branch although only the single power unit layout uses them. A
            // failed read yields 0, so the text then ends in "(0,0)".
            int unitSize = ReadFirmwareVariableWithIndex(IndexOfUnitSizeIndex);
            int voltageSize = ReadFirmwareVariableWithIndex(IndexOfVoltageSizeIndex);

            // PowerUnit 

            IIdentificationStructure pUnit = null;
            IIdentificationStructure pCard = null;

            // Without a star adapter card there is one power unit
            if (saC == null)
            {
                // Both connected states read the current PowerUnit and PowerCard records; the
                // not-connected state reads the previous records instead.
                switch (powerUnitState)
                {
                    case PowerUnitState.PowerUnitIsConnected:
                    case PowerUnitState.PowerUnitWasConnectedPreviously:
                        pUnit = GetIdentificationStructure(TypeOfDevice.PowerUnit);
                        pCard = GetIdentificationStructure(TypeOfDevice.PowerCard);
                        break;
                    case PowerUnitState.PowerUnitIsNotConnected:
                        pUnit = GetIdentificationStructure(TypeOfDevice.PreviousPowerUnit);
                        pCard = GetIdentificationStructure(TypeOfDevice.PreviousPowerCard);
                        break;
                }

                if (pUnit != null)
                {
                    // ExtraDataRev is reported for every readable power unit and then decides
                    // where the serial numbers come from.
                    data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnitExtraDataRev, pUnit.ExtraDataRev.ToString()));
                    // FI STAR card may contain drive serial number in its ExtraData
                    if (pUnit.ExtraDataRev >= 7)
                    {
                        // From ExtraDataRev 7 upward the structure's SerialNumber is reported as
                        // the drive serial number, and the power unit serial number is decoded
                        // from a fixed range of ExtraData instead.
                        data.Add(new DriveInfo(DeviceInfoType.DriveSerialNumber, pUnit.SerialNumber));
                        data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnitSerialNumber, GARDEZO.Common.Utils.Conversion.CustomBitConverter.ToString(pUnit.ExtraData, 0xF, 0x14)));
                    } else
                    {
                        // Below revision 7 no DriveSerialNumber entry is added and SerialNumber is
                        // treated as the power unit's own serial.
                        data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnitSerialNumber, pUnit.SerialNumber));
                    }
                    // For a unit size of 12 and a voltage size of 5 the value is the WelvoviaCode
                    // followed by " (12,5)".
                    data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnit, $"{pUnit.WelvoviaCode} ({unitSize},{voltageSize})"));
                    // Test dates are added as read, unlike the system software date, which
                    // GetSystemSoftware reformats.
                    data.Add(new DriveInfo(DeviceInfoType.NX_PowerUnitTestDate, pUnit.TestDate));

                    // bit 0-1 1 - HVu
                    // bit 0-1 3 - HVU/VSE
                    switch (pUnit.ExtraData[2] & 3)
                    {
                        // The switch looks at the low two bits of ExtraData[2]; a byte of 0x07
                        // gives 3 and sets both options true. A value of 2 matches no case, so
                        // neither option entry is added.
                        case 0:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG61, false.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionCA7, false.ToString()));
                            break;
                        case 1:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG61, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionCA7, false.ToString()));
                            break;
                        case 3:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG61, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionCA7, true.ToString()));
                            break;
                    }

                    // Nested inside the power unit check, so power card data is reported only when
                    // the power unit itself was read.
                    if (pCard != null)
                    {
                        data.Add(new DriveInfo(DeviceInfoType.NX_PowerCardSerialNumber, pCard.SerialNumber));
                        data.Add(new DriveInfo(DeviceInfoType.NX_PowerCardTestDate, pCard.TestDate));
                    }
                }
                
            }
            else  
            {
                // StarAdapterUnit
                var sau = GetIdentificationStructure(TypeOfDevice.StarAdapterUnit);
                // Star adapter unit code, serial number and test date are added together or not at
                // all.
                if (sau != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarAdapterUnit, sau.WelvoviaCode));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarAdapterUnitSerialNumber, sau.SerialNumber));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarAdapterUnitTestDate, sau.TestDate));
                }

                // The star layout has two power units with a card each, chosen by the same state
                // rule as the single power unit layout.
                IIdentificationStructure pUnit2 = null, pCard2 = null;
                switch (powerUnitState)
                {
                    case PowerUnitState.PowerUnitIsConnected:
                    case PowerUnitState.PowerUnitWasConnectedPreviously:
                        pUnit = GetIdentificationStructure(TypeOfDevice.StarPowerUnit1);
                        pCard = GetIdentificationStructure(TypeOfDevice.StarPowerCard1);
                        pUnit2 = GetIdentificationStructure(TypeOfDevice.StarPowerUnit2);
                        pCard2 = GetIdentificationStructure(TypeOfDevice.StarPowerCard2);
                        break;
                    case PowerUnitState.PowerUnitIsNotConnected:
                        pUnit = GetIdentificationStructure(TypeOfDevice.PreviousStarPowerUnit1);
                        pCard = GetIdentificationStructure(TypeOfDevice.PreviousStarPowerCard1);
                        pUnit2 = GetIdentificationStructure(TypeOfDevice.PreviousStarPowerUnit2);
                        pCard2 = GetIdentificationStructure(TypeOfDevice.PreviousStarPowerCard2);
                        break;
                }

                
                // The first star power unit reports code, serial number and test date, but no
                // ExtraDataRev and no drive serial number.
                if (pUnit != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit1, pUnit.WelvoviaCode));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit1SerialNumber, pUnit.SerialNumber));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit1TestDate, pUnit.TestDate));

                    // bit 0-1 1 - HVu
                    // bit 0-1 3 - HVU/VSE
                    switch (pUnit.ExtraData[2] & 3)
                    {
                        // Same two-bit rule as the single-unit layout but mapped to FD6 and FD5; a
                        // value of 2 again adds neither entry.
                        case 0:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD6, false.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD5, false.ToString()));
                            break;
                        case 1:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD6, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD5, false.ToString()));
                            break;
                        case 3:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD6, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionFD5, true.ToString()));
                            break;
                    }

                }
                // Unlike the single power unit layout, each star power card is reported even when
                // its power unit could not be read.
                if (pCard != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerCard1SerialNumber, pCard.SerialNumber));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerCard1TestDate, pCard.TestDate));
                }

                if (pUnit2 != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit2, pUnit2.WelvoviaCode));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit2SerialNumber, pUnit2.SerialNumber));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerUnit2TestDate, pUnit2.TestDate));
                    // The second unit's low two bits of ExtraData[2] drive the G65 and G64 entries
                    // with the same mapping: 1 sets only G65, 3 sets both.
                    switch (pUnit2.ExtraData[2] & 3)
                    {
                        case 0:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG65, false.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG64, false.ToString()));
                            break;
                        case 1:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG65, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG64, false.ToString()));
                            break;
                        case 3:
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG65, true.ToString()));
                            data.Add(new DriveInfo(DeviceInfoType.NX_OptionG64, true.ToString()));
                            break;
                    }
                }
                // The second card is independent of the second unit in the same way.
                if (pCard2 != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerCard2SerialNumber, pCard2.SerialNumber));
                    data.Add(new DriveInfo(DeviceInfoType.NX_StarPowerCard2TestDate, pCard2.TestDate));
                }
            }


            // Firmware interface
            if (_systemVariableObject.GetVariableByIndex(27, out var opDayVariable))
            {
                // Same scaling by 100 and invariant formatting as the NX_FirmwareInterface case in
                // GetInfo.
                data.Add(new DriveInfo(DeviceInfoType.NX_FirmwareInterface, (opDayVariable.ValueAsDouble / 100).ToString(CultureInfo.InvariantCulture)));
            }

            // VCN name
            if (_initObject.GetSoftwarePackageName(out var packageName, out var ret))
            {
                // Added only when the init object reports success; the status code is not used.
                data.Add(new DriveInfo(DeviceInfoType.NX_VCNName, packageName));
            }

            // Option cards
            if (type != NxlType)
            {
                // Five slots, A to E, each reported under its own info types.
                var ocA = GetIdentificationStructure(TypeOfDevice.OptionCardSlotA);
                if (ocA != null)
                {
                    // Formatted as "code, VB_id.VB_rev, VS_id.VS_rev", with VB_rev cast to char so
                    // a numeric 65 prints as "A" while VS_rev prints as a number.
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotA, $"{ocA.WelvoviaCode}, {ocA.VB_id}.{(char)ocA.VB_rev}, {ocA.VS_id}.{ocA.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotASerialNumber, ocA.SerialNumber));
                }

                var ocB = GetIdentificationStructure(TypeOfDevice.OptionCardSlotB);
                if (ocB != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotB, $"{ocB.WelvoviaCode}, {ocB.VB_id}.{(char)ocB.VB_rev}, {ocB.VS_id}.{ocB.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotBSerialNumber, ocB.SerialNumber));
                }

                var ocC = GetIdentificationStructure(TypeOfDevice.OptionCardSlotC);
                if (ocC != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotC, $"{ocC.WelvoviaCode}, {ocC.VB_id}.{(char)ocC.VB_rev}, {ocC.VS_id}.{ocC.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotCSerialNumber, ocC.SerialNumber));
                }

                var ocD = GetIdentificationStructure(TypeOfDevice.OptionCardSlotD);
                if (ocD != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotD, $"{ocD.WelvoviaCode}, {ocD.VB_id}.{(char)ocD.VB_rev}, {ocD.VS_id}.{ocD.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotDSerialNumber, ocD.SerialNumber));
                }

                var ocE = GetIdentificationStructure(TypeOfDevice.OptionCardSlotE);
                if (ocE != null)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotE, $"{ocE.WelvoviaCode}, {ocE.VB_id}.{(char)ocE.VB_rev}, {ocE.VS_id}.{ocE.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotESerialNumber, ocE.SerialNumber));
                }
            }
            else
            {
                // In the NXL layout only slots C and B are read, and they are reported as D and E,
                // so no NX_SlotA, NX_SlotB or NX_SlotC entries appear.
                var ocC = GetIdentificationStructure(TypeOfDevice.OptionCardSlotC);
                if (ocC != null)
                {
                    // NXL: slot D is mapped to slot C
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotD, $"{ocC.WelvoviaCode}, {ocC.VB_id}.{(char)ocC.VB_rev}, {ocC.VS_id}.{ocC.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotDSerialNumber, ocC.SerialNumber));
                }

                var ocB = GetIdentificationStructure(TypeOfDevice.OptionCardSlotB);
                if (ocB != null)
                {
                    // NXL: slot E is mapped to slot B
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotE, $"{ocB.WelvoviaCode}, {ocB.VB_id}.{(char)ocB.VB_rev}, {ocB.VS_id}.{ocB.VS_rev}"));
                    data.Add(new DriveInfo(DeviceInfoType.NX_SlotESerialNumber, ocB.SerialNumber));
                }
            }


            // Applications
            for (byte i = 1; i <= 10; i++)
            {
                // Reads directly from the application name object rather than through
                // GetApplicationInfo, so this pass neither uses nor fills _appInfos.
                var app = _applicationNameObject.ReadApplicationInfo(i);
                if (app == null)
                {
                    // Stops at the first application that cannot be read, so if application 3 is
                    // missing, applications 4 to 10 are not reported even if they exist.
                    break;
                }
                // Each number selects its own set of five info types; the values are formatted
                // exactly as in the GetInfo helpers, plus the name and firmware variable version.
                switch (i)
                {
                    case 1:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application1_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application1_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application1_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application1_ParameterRevision, app.Parameter_Revision.ToString()));
                        // Version and revision are joined with a dot, the revision padded to two
                        // digits, so version 3 revision 7 gives "3.07".
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application1_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 2:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application2_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application2_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application2_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application2_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application2_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 3:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application3_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application3_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application3_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application3_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application3_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 4:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application4_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application4_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application4_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application4_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application4_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 5:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application5_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application5_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application5_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application5_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application5_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 6:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application6_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application6_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application6_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application6_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application6_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 7:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application7_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application7_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application7_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application7_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application7_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 8:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application8_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application8_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application8_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application8_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application8_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 9:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application9_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application9_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application9_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application9_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application9_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;
                    case 10:
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application10_Application_Name, app.Name));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application10_Id, app.Id));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application10_ApplicationRevision, app.Application_Revision.ToString("D2")));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application10_ParameterRevision, app.Parameter_Revision.ToString()));
                        data.Add(new DriveInfo(DeviceInfoType.NX_Application10_FwVarsVersion, $"{app.FwVars_Version}.{app.FwVars_Revision.ToString("00")}"));
                        break;

                }
            }
            // Only the application number is reported; the second out value is discarded, as in
            // GetInfo.
            if (_initObject.GetActiveApplication(out var currentAppNum, out _, out ret))
            {
                data.Add(new DriveInfo(DeviceInfoType.NX_Application_CurrentApplication, currentAppNum.ToString()));
            }


            // MWh counter
            if (_systemVariableObject.GetEnergyVariableByIndex(51, out var mwhVariable, out var unit))
            {
                // Energy variable 51 is reported as its formatted value, with its unit as a
                // separate entry.
                data.Add(new DriveInfo(DeviceInfoType.NX_MWhCounter, mwhVariable.GetFormattedValue()));
                data.Add(new DriveInfo(DeviceInfoType.NX_MWhCounterUnit, unit.ToString()));
            }

            // Operating time counter
            if (_systemVariableObject.GetCounterVariableByIndex(24, out var counter))
            {
                // Years are omitted when zero: 0 years and 12 days give "12 d", and 1 year and 3
                // days give "1 a, 3 d".
                if (counter.Years != 0)
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_OPDayCounter, $"{counter.Years} a, {counter.Days} d"));
                }
                else
                {
                    data.Add(new DriveInfo(DeviceInfoType.NX_OPDayCounter, $"{counter.Days} d"));
                }
                // Each time part is padded to two digits, so 5 hours, 3 minutes and 9 seconds give
                // "05:03:09".
                data.Add(new DriveInfo(DeviceInfoType.NX_OPHourCounter, $"{counter.Hours.ToString("00")}:{counter.Minutes.ToString("00")}:{counter.Seconds.ToString("00")}"));
            }
        }

        /// <summary>
        /// Defaults to PowerUnitIsConnected and asks the init object for the real state only when
        /// the reported protocol number is at least 1. The status code of GetVersion is not
        /// checked, so the decision rests on whatever protocol number it returns.
        /// </summary>
        private PowerUnitState GetPowerUnitState()
        {
            PowerUnitState powerUnitState = PowerUnitState.PowerUnitIsConnected;

            _initObject.GetVersion(out byte protocolNum, out short ret);
            if (protocolNum >= 1)
            {
                powerUnitState = _initObject.GetPowerUnitState();
            }

            return powerUnitState;
        }

        /// <summary>
        /// Builds an HMI index reference for the given index and reads it through the cached
        /// variable service. A failed read yields 0, and the cast truncates toward zero, so 12.9
        /// becomes 12.
        /// </summary>
        private int ReadFirmwareVariableWithIndex(short index)
        {
            var variable = _cachedVariableValueService.GetVariableValue(_referenceFactory.CreateHmiIndexReference(index, false));
            if (!variable.Ok)
            {
                return 0;
            }
            return (int)variable.Value.ValueAsDouble;
        }

        /// <summary>
        /// Turns a failed GetDeviceData call into null, so every caller can skip a missing unit,
        /// card or slot with a plain null check.
        /// </summary>
        private IIdentificationStructure GetIdentificationStructure(TypeOfDevice typeOfDevice)
        {
            if (_initObject.GetDeviceData(typeOfDevice, out var idStructure, out var ret))
            {
                return idStructure;
            }
            return null;
        }

        private IDeviceInfo GetSystemSoftware(IIdentificationStructure systemSoftwareStructure)
        {
            if (systemSoftwareStructure == null)
            {
                return new DriveInfo(DeviceInfoType.NX_SystemSoftware, null);
            }
            // Decodes an Int32 from ExtraData starting at offset 2, using the byte order given to
            // the constructor.
            int itemNumber = GARDEZO.Common.Utils.Conversion.CustomBitConverter.ToInt32(systemSoftwareStructure.ExtraData, 2, _isLittleEndian);
            // Inserts at position 4 first so that position 2 still refers to the original
            // characters: "12345678" becomes "1234.5678" and then "12.34.5678". TestDate must have
            // at least four characters for these inserts to succeed.
            string testDate = systemSoftwareStructure.TestDate.Insert(4, ".").Insert(2, ".");

            // With VS_id 2, VS_rev 5 and item number 1234 the result is "2.05.1234" followed by
            // the dotted test date in parentheses.
            return new DriveInfo(DeviceInfoType.NX_SystemSoftware, $"{systemSoftwareStructure.VS_id}.{systemSoftwareStructure.VS_rev.ToString("00")}.{itemNumber} ({testDate})");
        }
    }
}

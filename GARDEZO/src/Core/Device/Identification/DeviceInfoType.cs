/*
 * Names the kinds of identification, counter and status data a device can report, as one flat enum
 * whose members act as keys. No member has an explicit value, so each takes the next integer in
 * declaration order, starting at zero: DriveType is 0, M_DeviceType is 5, NX_ControlUnit is 59,
 * NX_Application1_Application_Name is 86 and VLT_StatusLine1 is 159. The members fall into blocks
 * by prefix: five unprefixed drive and energy-counter entries, the M_ block, the NX_ block with
 * its ten repeated five-member application groups, and the VLT_ status lines. Because values
 * follow position, inserting a member anywhere changes the integer of every member after it, and
 * with it any stored or compared numeric value.
 */
namespace GARDEZO.Core.Device.Identification
{
  /// <since>1.0.0.0</since>
  public enum DeviceInfoType
  {
    /// <since>1.0.0.0</since>
    DriveType,
    /// <since>1.0.0.0</since>
    DriveSerialNumber,
    /// <since>1.0.0.0</since>
    DriveName,
    /// <since>1.0.0.0</since>
    EnergyCounterValue,
    /// <since>1.0.0.0</since>
    EnergyCounterUnit,

    /// <since>1.0.0.0</since>
    M_DeviceType,
    /// <since>1.0.0.0</since>
    M_DescriptionNumber,
    /// <since>1.0.0.0</since>
    M_CustomerCode,
    /// <since>1.0.0.0</since>
    M_SegmentLabel,
    /// <since>1.0.0.0</since>
    M_IdentificationFile,
    /// <since>1.0.0.0</since>
    M_UUID,
    /// <since>1.0.0.0</since>
    M_SWPackageId,
    /// <since>1.0.0.0</since>
    M_SWPackageVersion,
    /// <since>1.0.0.0</since>
    M_SlotCName,
    /// <since>1.0.0.0</since>
    M_SlotCSerial,
    /// <since>1.0.0.0</since>
    M_SlotCPackageId,
    /// <since>1.0.0.0</since>
    M_SlotDName,
    /// <since>1.0.0.0</since>
    M_SlotDSerial,
    /// <since>1.0.0.0</since>
    M_SlotDPackageId,
    /// <since>1.0.0.0</since>
    M_SlotEName,
    /// <since>1.0.0.0</since>
    M_SlotESerial,
    /// <since>1.0.0.0</since>
    M_SlotEPackageId,
    /// <since>1.0.0.0</since>
    M_ControlBoardLabel,
    /// <since>1.0.0.0</since>
    M_ControlModuleLabel,
    /// <since>1.0.0.0</since>
    M_ControlProductLabel,
    /// <since>1.0.0.0</since>
    M_ControlBootVersion,
    /// <since>1.0.0.0</since>
    M_ControlBootID,
    /// <since>1.0.0.0</since>
    M_SoftwarePackageRc,
    /// <since>1.0.0.0</since>
    M_SoftwarePackageName,
    /// <since>1.0.0.0</since>
    M_ApplicationName,
    /// <since>1.0.0.0</since>
    M_ApplicationSoftwarePackage,
    /// <since>1.0.0.0</since>
    M_ApplicationPackageID,
    /// <since>1.0.0.0</since>
    M_ApplicationPackageVersion,
    /// <since>1.0.0.0</since>
    M_ApplicationContactInformation,
    /// <since>1.0.0.0</since>
    M_ApplicationDescription,
    /// <since>1.0.0.0</since>
    M_Power1_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power1_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power1_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power1_SparePart,
    /// <since>1.0.0.0</since>
    M_Power2_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power2_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power2_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power2_SparePart,
    /// <since>1.0.0.0</since>
    M_Power3_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power3_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power3_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power3_SparePart,
    /// <since>1.0.0.0</since>
    M_Power4_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power4_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power4_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power4_SparePart,
    /// <since>1.0.0.0</since>
    M_Power5_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power5_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power5_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power5_SparePart,
    /// <since>1.0.0.0</since>
    M_Power6_BoardLabel,
    /// <since>1.0.0.0</since>
    M_Power6_ModuleLabel,
    /// <since>1.0.0.0</since>
    M_Power6_ProductLabel,
    /// <since>1.0.0.0</since>
    M_Power6_SparePart,

    /// <since>1.5.0.0</since>
    NX_ControlUnit,
    /// <since>1.5.0.0</since>
    NX_ControlUnitSerialNumber,
    /// <since>1.5.0.0</since>
    NX_ControlUnitTestDate,
    /// <since>1.5.0.0</since>
    NX_ControlCardSerialNumber,
    /// <since>1.5.0.0</since>
    NX_ControlCardTestDate,
    /// <since>1.5.0.0</since>
    NX_PowerUnitStatus,
    /// <since>1.5.0.0</since>
    NX_PowerUnitExtraDataRev,
    /// <since>1.5.0.0</since>
    NX_PowerUnit,
    /// <since>1.5.0.0</since>
    NX_PowerUnitSerialNumber,
    /// <since>1.5.0.0</since>
    NX_PowerUnitTestDate,
    /// <since>1.5.0.0</since>
    NX_PowerUnitBrakeChopper,
    /// <since>1.5.0.0</since>
    NX_PowerUnitBrakeResistor,
    /// <since>1.5.0.0</since>
    NX_PowerCardSerialNumber,
    /// <since>1.5.0.0</since>
    NX_PowerCardTestDate,
    /// <since>1.5.0.0</since>
    NX_SystemSoftware,
    /// <since>1.5.0.0</since>
    NX_FirmwareInterface,
    /// <since>1.5.0.0</since>
    NX_VCNName,
    /// <since>1.5.0.0</since>
    NX_SlotA,
    /// <since>1.5.0.0</since>
    NX_SlotASerialNumber,
    /// <since>1.5.0.0</since>
    NX_SlotB,
    /// <since>1.5.0.0</since>
    NX_SlotBSerialNumber,
    /// <since>1.5.0.0</since>
    NX_SlotC,
    /// <since>1.5.0.0</since>
    NX_SlotCSerialNumber,
    /// <since>1.5.0.0</since>
    NX_SlotD,
    /// <since>1.5.0.0</since>
    NX_SlotDSerialNumber,
    /// <since>1.5.0.0</since>
    NX_SlotE,
    /// <since>1.5.0.0</since>
    NX_SlotESerialNumber,

    /// <since>1.5.0.0</since>
    NX_Application1_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application1_Id,
    /// <since>1.5.0.0</since>
    NX_Application1_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application1_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application1_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application2_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application2_Id,
    /// <since>1.5.0.0</since>
    NX_Application2_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application2_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application2_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application3_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application3_Id,
    /// <since>1.5.0.0</since>
    NX_Application3_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application3_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application3_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application4_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application4_Id,
    /// <since>1.5.0.0</since>
    NX_Application4_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application4_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application4_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application5_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application5_Id,
    /// <since>1.5.0.0</since>
    NX_Application5_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application5_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application5_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application6_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application6_Id,
    /// <since>1.5.0.0</since>
    NX_Application6_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application6_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application6_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application7_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application7_Id,
    /// <since>1.5.0.0</since>
    NX_Application7_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application7_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application7_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application8_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application8_Id,
    /// <since>1.5.0.0</since>
    NX_Application8_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application8_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application8_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application9_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application9_Id,
    /// <since>1.5.0.0</since>
    NX_Application9_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application9_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application9_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application10_Application_Name,
    /// <since>1.5.0.0</since>
    NX_Application10_Id,
    /// <since>1.5.0.0</since>
    NX_Application10_ApplicationRevision,
    /// <since>1.5.0.0</since>
    NX_Application10_ParameterRevision,
    /// <since>1.5.0.0</since>
    NX_Application10_FwVarsVersion,
    /// <since>1.5.0.0</since>
    NX_Application_CurrentApplication,

    /// <since>1.5.0.0</since>
    NX_MWhCounter,
    /// <since>1.5.0.0</since>
    NX_MWhCounterUnit,
    /// <since>1.5.0.0</since>
    NX_OPDayCounter,
    /// <since>1.5.0.0</since>
    NX_OPHourCounter,

    /// <since>1.5.0.0</since>
    NX_StarAdapterUnit,
    /// <since>1.5.0.0</since>
    NX_StarAdapterUnitSerialNumber,
    /// <since>1.5.0.0</since>
    NX_StarAdapterUnitTestDate,
    /// <since>1.5.0.0</since>
    NX_StarAdapterCardSerialNumber,

    /// <since>1.5.0.0</since>
    NX_StarPowerUnit1,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit1SerialNumber,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit1TestDate,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit1BrakeResistor,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit1BrakeChopper,
    /// <since>1.5.0.0</since>
    NX_StarPowerCard1SerialNumber,
    /// <since>1.5.0.0</since>
    NX_StarPowerCard1TestDate,

    /// <since>1.5.0.0</since>
    NX_StarPowerUnit2,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit2SerialNumber,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit2TestDate,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit2BrakeResistor,
    /// <since>1.5.0.0</since>
    NX_StarPowerUnit2BrakeChopper,
    /// <since>1.5.0.0</since>
    NX_StarPowerCard2SerialNumber,
    /// <since>1.5.0.0</since>
    NX_StarPowerCard2TestDate,

    /// <since>1.5.0.0</since>
    VLT_StatusLine1,
    /// <since>1.5.0.0</since>
    VLT_StatusLine2,
    /// <since>1.5.0.0</since>
    VLT_StatusLine3,
    /// <since>1.5.0.0</since>
    VLT_AlarmLine,

    /// <summary>
    /// The option members come after the VLT_ block, so they extend the numbering without moving
    /// any earlier value. The blocks above hold 5 drive entries, 54 M_ entries, 27 NX_ unit and
    /// slot entries, 51 application entries, 8 counter and star adapter entries, 14 star power
    /// entries and 4 VLT_ lines. That adds up to 163, so NX_OptionG61 is 163.
    /// </summary>
    NX_OptionG61,
    /// <summary>
    /// NX_OptionCA7 is 164, one past NX_OptionG61. Casting 164 back to DeviceInfoType gives this
    /// member. A cast from an integer outside 0 to 168 also succeeds but yields an unnamed value,
    /// so a number from elsewhere needs Enum.IsDefined or a range check before it is known to be a
    /// member.
    /// </summary>
    NX_OptionCA7,
    /// <summary>
    /// NX_OptionFD5 is 165 and NX_OptionFD6 below it is 166. Within this block only the order fixes
    /// the values, so swapping two lines swaps their integers while the names stay the same.
    /// </summary>
    NX_OptionFD5,
    NX_OptionFD6,
    /// <summary>
    /// NX_OptionG64 is 167. Unlike Attributes, this enum has no Flags attribute and its values are
    /// consecutive, so a bitwise or of two members is not a set. For example, NX_OptionG61 |
    /// NX_OptionCA7 is 163 | 164 = 167, which is NX_OptionG64.
    /// </summary>
    NX_OptionG64,
    /// <summary>
    /// NX_OptionG65 is the last member, and at 168 the highest value in the enum. A range check
    /// from 0 to NX_OptionG65 therefore covers every defined member, and a member added after it
    /// becomes the new upper bound.
    /// </summary>
    NX_OptionG65
  }
}

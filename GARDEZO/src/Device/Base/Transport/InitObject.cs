/*
 * Sends commands to the device's init object address through the synchronous protocol and decodes
 * the replies. Most methods build a request whose first two bytes are a command code from
 * InitObjectCommands, written in the configured byte order and sometimes followed by arguments.
 * Reads go through SendRead and writes through SendWriteWithResponse. In each reply the first two
 * bytes are a status compared with NoError, and any payload starts at offset 2. Failures are
 * logged through the inherited LogError and reported as false, with outputs set to null or zero.
 */
using System.Collections.Generic;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Parameter;
using GARDEZO.Core.Platform.Service;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Identification;

namespace GARDEZO.Device.Base.Transport
{
  public class InitObject : VersionObject, IInitObject
  {
    /// <summary>
    /// The byte-order flag goes to the base class and decides how command codes, arguments and
    /// reply statuses are encoded here.
    /// </summary>
    public InitObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
      : base(protocol, logger,isLittleEndian)
    {
    }

    /// <summary>
    /// Delegates to the inherited overload, fixing the address to the init object.
    /// </summary>
    public bool GetVersion(out byte version, out short status)
    {
      return GetVersion((int)AddressClass.AddressInit, out version, out status);
    }

    /// <summary>
    /// Casts the enum to ushort and calls the overload that sends InitGetDeviceData.
    /// </summary>
    public bool GetDeviceData(TypeOfDevice deviceNumber, out IIdentificationStructure identification, out short status)
    {
      return GetDeviceData((ushort) deviceNumber, out identification, out status);
    }

    public bool GetSoftwarePackageName(out string name, out short status)
    {
      // The request carries only the command code, and the reply holds the status followed by the
      // name.
      byte[] bytes = new byte[2];
      CustomBitConverter.SetBytes(bytes, 0, (ushort)InitObjectCommands.InitVcnNameCommand, IsLittleEndian);
      IDeviceProtocolMessage message;
      Protocol.SendRead(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      // The status is checked before any payload is read, so a failed reply never reaches the name
      // decoding.
      status = CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
      if (status != (short)ErrorMessages.NoError)
      {
        LogError("GetSoftwarePackageName");
        name = null;
        return false;
      }
      // The name is decoded from offset 2, just past the status.
      name = CustomBitConverter.ToString(message.Data, 2);
      return true;
    }

    public bool SetSoftwarePackageName(string name, out short status)
    {
      // The buffer layout is the command at 0–1, then the UTF-8 name from offset 2, then a closing
      // zero byte, which is where the extra 3 comes from. For example "ABC" gives 6 bytes: two
      // command bytes, 'A', 'B', 'C' and 0.
      byte[] bytes = new byte[name.Length + 3];
      CustomBitConverter.SetBytes(bytes, 0, (ushort)InitObjectCommands.InitVcnNameCommand, IsLittleEndian);
      CustomBitConverter.SetBytes(bytes, 2, Encoding.UTF8.GetBytes(name), 0, 0);
      // The closing zero is written explicitly into the last slot.
      bytes[bytes.Length - 1] = 0;
      IDeviceProtocolMessage message;
      Protocol.SendWriteWithResponse(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      status = CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
      if (status != (short)ErrorMessages.NoError)
      {
        LogError("SetSoftwarePackageName");
        return false;
      }
      return true;
    }

    public bool GetActiveApplication(out byte application, out byte directory, out short status)
    {
      // The outputs are zeroed first because the failure path returns without setting them.
      application = 0;
      directory = 0;
      byte[] bytes = new byte[2];
      CustomBitConverter.SetBytes(bytes, 0,(ushort) InitObjectCommands.InitGetActiveApplCommand, IsLittleEndian);
      IDeviceProtocolMessage message;
      Protocol.SendRead(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      status = CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
      if (status != (short)ErrorMessages.NoError)
      {
        LogError("GetActiveApplication");
        return false;
      }
      // In the reply the directory comes before the application, the reverse of the out-parameter
      // order.
      directory = message.Data[2];
      application = message.Data[3];
      return true;
    }

    /// <summary>
    /// The first two reply bytes are cast straight to PowerUnitState, with no NoError comparison
    /// and no logging.
    /// </summary>
    public PowerUnitState GetPowerUnitState()
    {
      byte[] bytes = new byte[2];
      CustomBitConverter.SetBytes(bytes, 0, (ushort)InitObjectCommands.InitGetPowerUnitState, IsLittleEndian);
      IDeviceProtocolMessage message;
      Protocol.SendRead(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      return (PowerUnitState) CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
    }

    public bool GetDeviceData(ushort deviceNumber, out IIdentificationStructure identification, out short status)
    {
      // The 4-byte request holds the command at 0 and the device number at 2, both in the
      // configured byte order.
      byte[] bytes = new byte[4];
      CustomBitConverter.SetBytes(bytes, 0, (ushort)InitObjectCommands.InitGetDeviceData, IsLittleEndian);
      CustomBitConverter.SetBytes(bytes, 2, deviceNumber, IsLittleEndian);
      IDeviceProtocolMessage message;
      Protocol.SendRead(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      status = CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
      if (status != (short)ErrorMessages.NoError)
      {
        LogError("GetDeviceData", status.ToString());
        identification = null;
        return false;
      }
      // The identification is parsed from the reply starting at offset 2, with the same byte
      // order.
      identification = new IdentificationStructure(message.Data, 2, IsLittleEndian);
      return true;
    }

    public bool ResetDevice()
    {
      byte[] bytes = new byte[2];
      // The command code is written with byte order fixed to false rather than IsLittleEndian,
      // while the reply status uses IsLittleEndian.
      CustomBitConverter.SetBytes(bytes, 0,(ushort) InitObjectCommands.InitResetFcCommand, false);
      IDeviceProtocolMessage message;
      Protocol.SendWriteWithResponse(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      // Success requires the reply to come from the init object and carry NoError, and nothing is
      // logged either way.
      return message.Object == (int)AddressClass.AddressInit &&
             CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian) == (short)ErrorMessages.NoError;
    }

    /// <summary>
    /// By default this reports no vector definitions. The method is virtual, so derived classes can
    /// supply them.
    /// </summary>
    public virtual bool GetFirmwareVectorDef(out List<IVectorDefinition> vectorDefsList)
    {
      vectorDefsList = null;
      return false;
    }

    public bool SetActiveApplication(byte applicationNumber, out short status)
    {
      // The 4-byte request holds the command at 0–1, a constant 1 at byte 2 and the application
      // number at byte 3.
      byte[] bytes = new byte[4];
      CustomBitConverter.SetBytes(bytes, 0,(ushort) InitObjectCommands.InitSetActiveApplCommand, IsLittleEndian);
      bytes[2] = 1;
      CustomBitConverter.SetBytes(bytes, 3,applicationNumber, IsLittleEndian);
      IDeviceProtocolMessage message;
      Protocol.SendWriteWithResponse(new DeviceProtocolMessage((int)AddressClass.AddressInit, bytes), out message);
      status = CustomBitConverter.ToInt16(message.Data, 0, IsLittleEndian);
      if (status != (short)ErrorMessages.NoError)
      {
        LogError("SetActiveApplication", status.ToString());
        return false;
      }
      return true;
    }

    /// <summary>
    /// These command codes go into the first two bytes of a request. The enum is protected, so
    /// derived classes can send the codes not used here.
    /// </summary>
    protected enum InitObjectCommands
    {
      InitResetFcCommand = 0x0001,			// Do command reset device
      InitSetActiveApplCommand = 0x0002,			// Set active application
      InitGetActiveApplCommand = 0x0003,			// Get active application
      InitGetTargetInfo = 0x0004,
      InitSetDeviceData = 0x0005,			// Set device ID-data
      InitGetDeviceData = 0x0006,			// Get device ID-data
      InitFactoryDefaultCommand = 0x0007,			// Factory default-> All active parameters with default value
      InitGetArchiveData = 0x0008,			// Get data that archive need when is added to an archive.
      InitGetFirmInterface = 0x0009, // Firmware version
      InitClearOperatingTimeCommand = 0x000A,					// Clears operating time
      InitClearKwhCommand = 0x000B, // Clears kWh
      InitGetFwvarsVectorDef = 0x000C,					// Returns VCS for firmware
      InitGetStartupSchedule = 0x000D,
      InitSetRealDate = 0x000E,										// Set Real-Time Clock
      InitGetRealDate = 0x000F,										// Read Real-Time Clock
      InitVcnNameCommand = 0x0010, // Software package name
      InitGetPowerUnitState = 0x0014 // Gets power unit state
    }
  }
}

/*
 * Sends firmware-call requests to the device: numbered commands with arbitrary data, and a read of
 * the actual speed.
 */
namespace GARDEZO.Device.NXBase.Transport
{

    using Base.Transport;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;

    public class NXScControlPlaceObject : MessageTransportServiceBase, IScControlPlaceObject
    {
        #region Constructor
        public NXScControlPlaceObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }
        #endregion

        public bool WriteFwCommand(byte number, byte[] data)
        {
            // The request is the command number in byte 0 followed by all of data. Success needs a
            // reply of at least 2 bytes whose first word is 1.
            byte[] message = new byte[1 + data.Length];

            CustomBitConverter.SetBytes(message, 0, number, IsLittleEndian);

            System.Buffer.BlockCopy(data, 0, message, 1, data.Length);

            IDeviceProtocolMessage outMessage;

            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(Objects.FWCall, message), out outMessage);

            if (outMessage.Data.Length < 2)
            {
                return false;
            }

            return CustomBitConverter.ToUInt16(outMessage.Data, 0,IsLittleEndian) == 1;
        }

        public bool ReadctualSpeed(out double speed)
        {
            speed = 0;

            byte[] message = new byte[1];

            CustomBitConverter.SetBytes(message, 0, (byte)FWSyncCallFunctions.ReadActualSpeed, IsLittleEndian);

            IDeviceProtocolMessage outMessage;

            Protocol.SendRead(new DeviceProtocolMessage(Objects.FWCall, message), out outMessage);

            // The reply needs 4 bytes: a status word, then the speed in hundredths, so 1234 reads
            // as 12.34. speed is filled even when the status is not 1, but only status 1 returns
            // true.
            if (outMessage.Data.Length < 4)
            {
                return false;
            }
            ushort ok = CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian);

            speed = CustomBitConverter.ToUInt16(outMessage.Data, 2, IsLittleEndian) / 100.0;

            return ok==1;
        }
    }
}

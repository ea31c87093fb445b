/*
 * Asks the device for the version of one numbered object by sending a read request as message 40.
 * It returns that version together with the status word that starts the reply.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Device.Base.Transport
{
    public class VersionObject : MessageTransportServiceBase, IVersionObject
    {
        public VersionObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian)
            : base(protocol, logger, isLittleEndian)
        { }

        public bool GetVersion(byte objectNumber, out byte version, out short status)
        {
            // Request layout: a two-byte function code at 0 and the object number at 2, three
            // bytes in all.
            byte[] output = new byte[3];
            CustomBitConverter.SetBytes(output, 0, (ushort)ReadFunction.ReadObjectVersion, IsLittleEndian);
            CustomBitConverter.SetBytes(output, 2, objectNumber, IsLittleEndian);

            IDeviceProtocolMessage msgIn;
            Protocol.SendRead(new DeviceProtocolMessage(40, output), out msgIn, 0);

            // The reply starts with a two-byte status. Any non-zero value logs an error and
            // returns false with version 0.
            status = CustomBitConverter.ToInt16(msgIn.Data, 0, IsLittleEndian);
            if (status != 0)
            {
                LogError("GetVersion", null);
                version = 0;
                return false;
            }

            // On status 0, the byte right after the status is the version.
            version = CustomBitConverter.ToByte(msgIn.Data, 2, IsLittleEndian);
            return true;
        }

        private enum ReadFunction
        {
            ReadObjectVersion = 0x0001
        }
    }
}

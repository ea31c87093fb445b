/*
 * Implements tool interface commands as request/reply exchanges on protocol message 106, each sent
 * with SendWriteWithResponse. A request begins with the function code and, for every command
 * except opening, the handle returned by OpenToolInterface. A reply begins with the echoed
 * function code and a status byte. Each method rejects a reply whose first byte differs or that is
 * too short, then checks the status with the base IsError. UpdateFaultMenu turns its reply into a
 * reference through the injected reference factory.
 */
#region Using Directives

using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    public class V100ToolInterfaceObject : V100MessageTransportServiceBase, Core.Transport.HMI.Object.IToolInterfaceObject
    {
        private enum ToolInterfaceFunction
        {
            OpenTool = 0x01,
            CloseTool = 0x02,
            WriteProcessData = 0x03,
            ReadProcessData = 0x04,
            FaultUpdate = 0x05,
            FaultClear = 0x06,
        }

        /// <summary>
        /// Builds the reference that UpdateFaultMenu returns.
        /// </summary>
        private readonly IReferenceFactory _referenceFactory;

        /// <summary>
        ///   Initializes a new instance of the <see cref="V100ToolInterfaceObject" /> class.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        public V100ToolInterfaceObject(ISyncDeviceProtocol protocol, IReferenceFactory referenceFactory,
                                         ILogger logger, 
                                         short userId = 0,
                                         ushort maxReplySize = 0x200)
            : base(protocol, logger, userId, maxReplySize)
        {
            _referenceFactory = referenceFactory;
        }

        #region Implementation of IToolInterfaceObject

        /// <summary>
        /// The request is the single OpenTool byte, and the reply must be [0x01, status, handle].
        /// The handle is stored even when status is nonzero, although the method then returns
        /// false.
        /// </summary>
        public bool OpenToolInterface(out byte handle, out byte status)
        {
            handle = status = 0;

            var message = new byte[1];
            CustomBitConverter.SetBytes(message, 0, (byte) ToolInterfaceFunction.OpenTool, IsLittleEndian);
            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != (byte) ToolInterfaceFunction.OpenTool || replyMessage.Data.Length < 3)
            {
                return false;
            }
            status = replyMessage.Data[1];
            handle = replyMessage.Data[2];
            return !IsError(status, "OpenToolInterface");
        }

        /// <summary>
        /// Sends [0x02, handle]. A reply of at least two bytes that echoes the code yields the
        /// status.
        /// </summary>
        public bool CloseToolInterface(byte handle, out byte status)
        {
            status = 0;

            var message = new byte[2];
            CustomBitConverter.SetBytes(message, 0, (byte)ToolInterfaceFunction.CloseTool, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 1, handle, IsLittleEndian);
            
            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != (byte) ToolInterfaceFunction.CloseTool || replyMessage.Data.Length < 2)
            {
                return false;
            }
            status = replyMessage.Data[1];
            return !IsError(status, "CloseToolInterface");
        }

        public bool WriteProcessData(byte handle, byte index, byte[] data, out byte status)
        {
            status = 0;

            // Layout: function, handle, index, word count, then the data. The count is data.Length
            // / 4, so 8 bytes give 2, and 10 bytes also give 2 while all 10 bytes are still sent.
            var message = new byte[4 + data.Length];
            message[0] = (byte) ToolInterfaceFunction.WriteProcessData;
            message[1] = handle;
            message[2] = index;
            message[3] = (byte) (data.Length/4);
            System.Buffer.BlockCopy(data, 0, message, 4, data.Length);

            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != (byte) ToolInterfaceFunction.WriteProcessData ||
                replyMessage.Data.Length < 2)
            {
                return false;
            }
            status = replyMessage.Data[1];
            return !IsError(status, "WriteProcessData");
        }

        /// <summary>
        /// Count is in 4-byte units, so count 3 requires a reply of at least 2 + 12 = 14 bytes.
        /// Data receives every byte after the status, including any beyond count * 4.
        /// </summary>
        public bool ReadProcessData(byte handle, byte index, byte count, out byte[] data, out byte status)
        {
            status = 0;
            data = null;

            var message = new byte[4];
            message[0] = (byte) ToolInterfaceFunction.ReadProcessData;
            message[1] = handle;
            message[2] = index;
            message[3] = count;
            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != message[0] || replyMessage.Data.Length < 2 + count*4)
            {
                return false;
            }
            status = replyMessage.Data[1];
            
            // Data is filled before the status check, so it is set even when the method returns
            // false for a nonzero status.
            data = new byte[replyMessage.Data.Length - 2];
            System.Buffer.BlockCopy(replyMessage.Data, 2, data, 0, data.Length);
            return !IsError(status, "ReadProcessData");
        }

        public bool ClearFaultHistory(byte handle, out byte status)
        {
            status = 0;

            var message = new byte[2];
            message[0] = (byte) ToolInterfaceFunction.FaultClear;
            message[1] = handle;
            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != (byte) ToolInterfaceFunction.FaultClear || replyMessage.Data.Length < 2)
            {
                return false;
            }
            status = replyMessage.Data[1];
            return !IsError(status, "ClearFaultHistory");
        }

        /// <summary>
        /// Both masks go as 4-byte unsigned values at offsets 2 and 6 of a 10-byte request, with
        /// the little-endian flag false regardless of IsLittleEndian.
        /// </summary>
        public bool UpdateFaultMenu(byte handle, Core.Transport.HMI.Object.FaultState stateMask,
            Core.Transport.HMI.Object.FaultType typeMask, out IMtReference index, out byte status)
        {
            status = 0;
            index = null;

            var message = new byte[10];
            message[0] = (byte) ToolInterfaceFunction.FaultUpdate;
            message[1] = handle;
            CustomBitConverter.SetBytes(message, 2, (uint) stateMask, false);
            CustomBitConverter.SetBytes(message, 6, (uint) typeMask, false);
            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(106, message), out replyMessage);

            if (replyMessage.Data[0] != (byte) ToolInterfaceFunction.FaultUpdate || replyMessage.Data.Length < 6)
            {
                return false;
            }
            status = replyMessage.Data[1];

            // Reply bytes 2–3 and 4–5 are read as 16-bit values, with the flag again false, and
            // passed to CreateHmiMtrReference. Index is built before the status check, so it is
            // set even when the call returns false.
            index = _referenceFactory.CreateHmiMtrReference(CustomBitConverter.ToInt16(replyMessage.Data, 2, false),
                CustomBitConverter.ToInt16(replyMessage.Data, 4, false));

            return !IsError(status, "UpdateFaultMenu");
        }

        #endregion
    }
}

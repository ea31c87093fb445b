/*
 * Sends read, write and memory-read requests to power units over protocol message 120. Every
 * request starts with a rolling counter byte and a function code. The private IsError checks that
 * the reply echoes both, and decodes an error reply (second byte 0xFF) into a signed status that
 * is logged with a text from ErrorCodeTable. On success, reads return the reply bytes after the
 * first two as the value.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Device.V100.Transport
{
    public class V100PowerUnitObject : V100MessageTransportServiceBase, Core.Transport.HMI.Object.IPowerUnitObject
    {
        /// <summary>
        /// Indexed by a nonnegative error status; status 2, for example, logs "Illegal input".
        /// </summary>
        private static readonly string[] ErrorCodeTable =
        {
            "Empty",
            "Function not supported",
            "Illegal input",
            "Illegal action",
            "Powerbus read error",
            "Other error",
            "Powerbus write error",
        };

        private enum PowerUnitFunctions
        {
            ReadPowerData = 0x01,
            WritePowerData = 0x02,
            ReadPowerMemory = 0x03,
        }

        /// <summary>
        /// Each read returns the current counter and then increments it, so consecutive requests
        /// get 1, 2, 3 and so on. As a byte in an unchecked context, it wraps from 255 to 0.
        /// </summary>
        private byte MessageCounter => _messageCounter++;
        private byte _messageCounter = 0x01;

        public V100PowerUnitObject(ISyncDeviceProtocol protocol,
                                         ILogger logger) : base(protocol, logger)
        {
        }

        #region Implementation of IPowerUnitObject

        public bool WritePowerData(IPMVReference reference, byte[] value, out sbyte status)
        {
            // A 13-byte frame: counter, function, unit number, module and variable at offsets 0 to
            // 4, with the value handed to SetBytes at offset 5.
            var message = new byte[13];
            status = 0;
            // The counter is read once and kept, so that the same value is checked against the
            // reply.
            var counter = MessageCounter;
            CustomBitConverter.SetBytes(message, 0, counter, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 1, (byte) PowerUnitFunctions.WritePowerData, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 2, reference.PowerUnitNumber, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 3, reference.PowerUnitModule, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 4, reference.PowerUnitVariable, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 5, value, 0, 0);

            IDeviceProtocolMessage replyMessage;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(120, message), out replyMessage);
            if (IsError(replyMessage.Data, counter, (byte) PowerUnitFunctions.WritePowerData, "WritePowerData",
                out status))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A 5-byte read request with the same header as WritePowerData and no value.
        /// </summary>
        public bool ReadPowerData(IPMVReference reference, out byte[] value, out sbyte status)
        {
            var message = new byte[5];
            value = null;
            status = 0;
            var counter = MessageCounter;
            CustomBitConverter.SetBytes(message, 0, counter, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 1, (byte) PowerUnitFunctions.ReadPowerData, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 2, reference.PowerUnitNumber, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 3, reference.PowerUnitModule, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 4, reference.PowerUnitVariable, IsLittleEndian);
            
            IDeviceProtocolMessage replyMessage;
            Protocol.SendRead(new DeviceProtocolMessage(120, message), out replyMessage);
            if (IsError(replyMessage.Data, counter, (byte) PowerUnitFunctions.ReadPowerData, "ReadPowerData",
                out status))
            {
                return false;
            }

            value = CustomBitConverter.ToByteArray(replyMessage.Data, 2, replyMessage.Data.Length - 2);
            return true;
        }

        /// <summary>
        /// Fixed bytes 0x34 and 0x0E sit at offsets 3 and 4, the length at offset 6, and the
        /// address is split between offset 5 and offset 7.
        /// </summary>
        public bool ReadPowerMemory(byte powerUnitId, int index, byte length, out byte[] value, out sbyte status)
        {
            var message = new byte[9];
            value = null;
            status = 0;
            var counter = MessageCounter;
            CustomBitConverter.SetBytes(message, 0, counter, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 1, (byte)PowerUnitFunctions.ReadPowerMemory, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 2, powerUnitId, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 3, (byte) 0x34, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 4, (byte) 0x0E, IsLittleEndian);
            // The upper address bits are masked to 3 bits. For example, index 0x51234 sets this
            // byte to 0x05, and the low 16 bits of the index are written from offset 7.
            CustomBitConverter.SetBytes(message, 5, (byte) (index >> 16 & 0x07), IsLittleEndian);
            CustomBitConverter.SetBytes(message, 6, length, IsLittleEndian);
            CustomBitConverter.SetBytes(message, 7, (ushort) index, IsLittleEndian);

            IDeviceProtocolMessage replyMessage;
            Protocol.SendRead(new DeviceProtocolMessage(120, message), out replyMessage);
            if (IsError(replyMessage.Data, counter, (byte)PowerUnitFunctions.ReadPowerMemory, "ReadPowerMemory",
                out status))
            {
                return false;
            }

            // The value is every reply byte after the counter and function echo.
            value = new byte[replyMessage.Data.Length - 2];
            System.Buffer.BlockCopy(replyMessage.Data, 2, value, 0, value.Length);
            return true;
        }

        /// <summary>
        /// Returns true on error. A reply whose counter differs is an error with status 0 and
        /// nothing logged. A second byte other than 0xFF is an error only when it differs from
        /// function. Example: with counter 5 and function 0x01, reply [05, FF, 02] gives status 2
        /// and logs "Illegal input", while reply [05, 01, ...] passes.
        /// </summary>
        private bool IsError(byte[] value, byte counter, byte function, string methodName, out sbyte status)
        {
            status = 0;
            if (value[0] != counter)
            {
                return true;
            }

            if (value[1] != 0xFF)
            {
                return value[1] != function;
            }

            status = CustomBitConverter.ToSByte(value, 2, IsLittleEndian);
            Logger.ErrorWithFormat("{0} error code {1}.", methodName, status);
            // Only statuses 0 to 6 have a table text; any other status is logged by number alone.
            if (status >= 0 && ErrorCodeTable.Length > status)
            {
                Logger.Error(ErrorCodeTable[status]);
            }
            return true;
        }

        #endregion
    }
}

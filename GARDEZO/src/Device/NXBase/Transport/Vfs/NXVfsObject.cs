/*
 * Sends virtual file system requests over HMI object 0x04 and reads a 2-byte status from the start
 * of each reply, where zero means success. SendWrite and SendCommand make one exchange each.
 * SendRead repeats the request and advances the record's TransferBlock after each reply, appending
 * the payload that follows an 8-byte header until a later reply is short or carries a non-zero
 * status.
 */
using System;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Transport;

namespace GARDEZO.Device.NXBase.Transport.Vfs {
    public class NXVfsObject : MessageTransportServiceBase, IVfsObject {
        public NXVfsObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false) : base(protocol,
            logger, isLittleEndian) {}

        public bool SendWrite(byte[] data, out ushort status) {
            status = 0;
            const byte cNxHmiVfsObject = 0x04;

            IDeviceProtocolMessage vfsAnswer;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(cNxHmiVfsObject, data), out vfsAnswer);

            // A reply shorter than two bytes has no status, so the call fails with status still 0.
            if(vfsAnswer.Data.Length < 2) {
                return false;
            }

            status = Common.Utils.Conversion.CustomBitConverter.ToUInt16(vfsAnswer.Data, 0, IsLittleEndian);

            return status == 0;
        }

        public bool SendCommand(VfsOperation operation, ushort poolNumber, out ushort status) {
            // Frame layout: the operation code, then the pool number, each two bytes in the
            // configured byte order.
            var data = new byte[4];
            status = 0;

            Common.Utils.Conversion.CustomBitConverter.SetBytes(data, 0, (ushort) operation, IsLittleEndian);
            Common.Utils.Conversion.CustomBitConverter.SetBytes(data, 2, poolNumber, IsLittleEndian);
            const byte cNxHmiVfsObject = 0x04;

            IDeviceProtocolMessage vfsAnswer;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(cNxHmiVfsObject, data), out vfsAnswer);

            if(vfsAnswer.Data.Length < 2) {
                return false;
            }

            status = Common.Utils.Conversion.CustomBitConverter.ToUInt16(vfsAnswer.Data, 0, IsLittleEndian);

            return status == 0;
        }

        /// <summary>
        /// The record is advanced in place, so afterwards its TransferBlock is one past the last
        /// block requested. Once the first block succeeds, the method returns true however the
        /// later loop ends, and status then holds the last status seen, which may be non-zero.
        /// </summary>
        public bool SendRead(ref IVfsReadRecord record, out ushort status, out byte[] outputData) {
            const byte cNxHmiVfsObject = 0x04;

            outputData = null;
            status = 0;

            int transferBlock = 1;
            while(status == 0) {
                IDeviceProtocolMessage vfsAnswer;
                // record.Data is rebuilt on each pass, so the incremented TransferBlock goes into
                // the next request.
                Protocol.SendRead(new DeviceProtocolMessage(cNxHmiVfsObject, record.Data), out vfsAnswer);

                if(transferBlock == 1) //ignore all unimportant information
                {
                    if(vfsAnswer.Data.Length < 2)
                        return false;

                    status = Common.Utils.Conversion.CustomBitConverter.ToUInt16(vfsAnswer.Data, 0, IsLittleEndian);
                    //success

                    if(status != 0)
                        return false;

                    // Bytes 0–1 are the status, bytes 2–7 are skipped, and the payload starts at
                    // byte 8; a 40-byte reply yields 32 bytes of output.
                    if(vfsAnswer.Data.Length < 8)
                        return false;

                    outputData = new byte[vfsAnswer.Data.Length - 8];
                    Array.Copy(vfsAnswer.Data, 8, outputData, 0, vfsAnswer.Data.Length - 8);
                } else {
                    // In later blocks a short reply, a non-zero status or a missing header ends
                    // the transfer normally instead of failing.
                    if(vfsAnswer.Data.Length < 2)
                        break;
                    status = Common.Utils.Conversion.CustomBitConverter.ToUInt16(vfsAnswer.Data, 0, IsLittleEndian);
                    //success

                    if(status != 0)
                        break;
                    if(vfsAnswer.Data.Length < 8)
                        break;
                    if(outputData != null) {
                        var oldLength = outputData.Length;
                        // Array.Resize grows the buffer while keeping its old bytes, and the new
                        // payload is copied in after them.
                        Array.Resize(ref outputData, oldLength + vfsAnswer.Data.Length - 8);
                        Array.Copy(vfsAnswer.Data, 8, outputData, oldLength, vfsAnswer.Data.Length - 8);
                    }
                }
                transferBlock++;
                record.TransferBlock++;
            }

            return true;
        }
    }
}

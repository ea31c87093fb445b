/*
 * Reads a parameter value identified by a module/table/row reference through one read exchange on
 * protocol message 0x69, returning the requested number of bytes.
 */
#region Using Directives

using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI;

#endregion

namespace GARDEZO.Device.V100.Transport
{
    public class V100ParameterAccessObject : V100MessageTransportServiceBase, Core.Transport.HMI.Object.IParameterAccessObject
    {
        private enum ParameterAccessFunction
        {
            GetParameterValue = 0x03,
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="V100ParameterAccessObject" /> class.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        public V100ParameterAccessObject(ISyncDeviceProtocol protocol, ILogger logger, short userId = 0,
                                         ushort maxReplySize = 0x200)
            : base(protocol, logger, userId, maxReplySize)
        {
        }

        public bool GetParameterValue(IMtrReference mtr, int size, out byte[] value, out sbyte status)
        {
            // Request layout: function byte at 0, UserId at 1, Module, Table and Row as 2-byte
            // values at 3, 5 and 7, and MaxReplySize at 9, giving 11 bytes in total.
            var outputData = new byte[11];
            CustomBitConverter.SetBytes(outputData, 0, (byte) ParameterAccessFunction.GetParameterValue, IsLittleEndian);
            CustomBitConverter.SetBytes(outputData, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(outputData, 3, mtr.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(outputData, 5, mtr.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(outputData, 7, mtr.Row, IsLittleEndian);
            CustomBitConverter.SetBytes(outputData, 9, MaxReplySize, IsLittleEndian);

            IDeviceProtocolMessage replyData;
            Protocol.SendRead(new DeviceProtocolMessage(0x69, outputData), out replyData);

            // Reply byte 0 is a signed status, and the value starts at byte 1.
            status = CustomBitConverter.ToSByte(replyData.Data[0]);
            var offset = 1;

            // The reply must hold at least 1 + size bytes. For size 4, a 5-byte reply is enough,
            // and any extra bytes are ignored.
            if (IsError(status, "GetParameterValue") || replyData.Data.Length < offset + size)
            {
                value = null;
                return false;
            }

            value = new byte[size];
            Array.Copy(replyData.Data, offset, value, 0, size);
            return true;
        }
    }
}

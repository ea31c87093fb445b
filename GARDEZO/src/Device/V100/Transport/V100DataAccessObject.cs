/*
 * Builds binary requests for the device's data access packet, sends each one with SendRead, and
 * decodes the replies into statuses, variable references and raw values. Every request starts with
 * a function code byte and the user id. In every reply, the first byte is read as a signed status
 * and checked by IsError before any later bytes are parsed. Module, table and row travel as three
 * 2-byte fields, and GetVariableMtrs turns the returned triples back into references through the
 * injected factory. The two query methods also return false when a reply is too short for the
 * entries they expect.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.V100.Transport
{
    public class V100DataAccessObject : V100MessageTransportServiceBase, IDataAccessObject
    {
        /// <summary>
        /// Creates the reference objects for the triples decoded in GetVariableMtrs.
        /// </summary>
        private readonly IReferenceFactory _referenceFactory;

        /// <summary>
        /// The device selects the operation from this code, written as the first byte of each
        /// request.
        /// </summary>
        private enum DataAccessFunction
        {
            SetVariableValue = 0x04,
            GetVariableMtrByName = 0x08,
            GetVariables = 0x09,
            SetVariablesAsString= 0x0A
        }

        public V100DataAccessObject(ISyncDeviceProtocol protocol, IReferenceFactory referenceFactory, ILogger logger, short userId = 0, ushort maxReplySize = 512) 
            : base(protocol, logger, userId, maxReplySize)
        {
            _referenceFactory = referenceFactory;
        }

        public bool SetVariableValue(IMtrReference mtr, byte[] value, out sbyte status)
        {
            // Request layout: function (1 byte), user id (2), module, table and row (2 each),
            // value length (2), then the value bytes from offset 11. For example, a 4-byte value
            // gives a 15-byte request.
            var data = new byte[11 + value.Length];
            CustomBitConverter.SetBytes(data, 0, (byte)DataAccessFunction.SetVariableValue, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, mtr.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, mtr.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 7, mtr.Row, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 9, (ushort)value.Length, IsLittleEndian);
            for (var i = 0; i < value.Length; i++)
            {
                data[i + 11] = value[i];
            }
            
            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataAccessObject, data), out answer);
            status = CustomBitConverter.ToSByte(answer.Data[0]);

            // The status is also handed back through the out parameter, so callers see the device
            // code even when false is returned.
            if (IsError(status, "SetVariableValue"))
                return false;

            return true;
        }

        public bool SetVariablesValues(IList<IMtrReference> mtrs, IList<string> values, out sbyte status)
        {
            status = 0x00;
            var count = mtrs.Count;
            // Each reference needs exactly one string, so mismatched lists throw before anything
            // is sent.
            if (count != values.Count)
            {
                throw new InvalidDataException("V100TransportService SetVariablesValues had invalid values count.");
            }

            // Header: function code, user id high byte then low byte, then four zero bytes. These
            // bytes are written high byte first by hand, whatever IsLittleEndian says.
            var data = new List<byte>
            {
                (byte)DataAccessFunction.SetVariablesAsString,
                (byte)((UserId >> 8) & 0xFF),
                (byte)(UserId & 0xFF),
                0x00,
                0x00,
                0x00,
                0x00
            };
            for (var i = 0; i < count; i++)
            {
                // Each entry is module, table and row as high-byte-first pairs, then the string
                // and a terminating zero byte. For example, module 1, table 2, row 3 with "ab"
                // adds 00 01 00 02 00 03 61 62 00.
                data.Add((byte) ((mtrs[i].Module >> 8) & 0xff));
                data.Add((byte) ((mtrs[i].Module) & 0xff));
                data.Add((byte) ((mtrs[i].Table >> 8) & 0xff));
                data.Add((byte) ((mtrs[i].Table) & 0xff));
                data.Add((byte) ((mtrs[i].Row >> 8) & 0xff));
                data.Add((byte) ((mtrs[i].Row) & 0xff));
                var value = values[i];
                for (var j = 0; j < value.Length; j++)
                {
                    var ch = value[j];
                    // Only the low 8 bits of each char are sent, so characters above 0xFF lose
                    // their high byte.
                    data.Add((byte)ch);
                }

                data.Add((byte)'\0');
            }

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataAccessObject, data.ToArray()), out answer);
            status = CustomBitConverter.ToSByte(answer.Data[0]);

            if (IsError(status, "SetVariablesValues"))
                return false;

            return true;
        }

        public bool GetVariableMtrs(IList<IMtnReference> criteria, out List<IMtrReference> mtrs, out sbyte status)
        {
            // mtrs stays null whenever false is returned.
            mtrs = null;

            var count = criteria.Count;
            // Header: function code, then user id and criteria count, each written high byte
            // first.
            var data = new List<byte>{ 
                (byte)DataAccessFunction.GetVariableMtrByName,
                (byte)((UserId >> 8) & 0xFF),
                (byte)(UserId & 0xFF),
                (byte)((count >> 8) & 0xFF),
                (byte)(count & 0xFF)
            };
            
            for (var i = 0; i < count; i++)
            {
                data.Add((byte)((criteria[i].Module >> 8) & 0xff));
                data.Add((byte)((criteria[i].Module) & 0xff));
                data.Add((byte)((criteria[i].Table >> 8) & 0xff));
                data.Add((byte)((criteria[i].Table) & 0xff));
                // A null name is sent as an empty string, that is, just the terminating zero byte.
                if (criteria[i].Name != null)
                {
                    // Names are UTF-8 encoded, unlike the single-byte chars that
                    // SetVariablesValues sends.
                    data.AddRange(Encoding.UTF8.GetBytes(criteria[i].Name));
                }
                data.Add((byte)'\0');
            }

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte) ProtocolMessagePacket.DataAccessObject, data.ToArray()), out answer);
            status = CustomBitConverter.ToSByte(answer.Data[0]);

            // A successful reply holds the status byte plus one 6-byte module/table/row triple per
            // criterion, in criteria order. For example, 3 criteria need at least 19 bytes.
            if (IsError(status, "GetVariableMtrs") || answer.Data.Length < (1 + count*6))
                return false;

            mtrs = new List<IMtrReference>();
            var offset = 1;
            for (var i = 0; i < count; i++)
            {
                IMtrReference mtr;
                GetMtrToBigEndianArray(answer.Data, offset, out mtr, IsLittleEndian);
                mtrs.Add(mtr);
                offset += 6;
            }
            return true;
        }

        public bool GetVariables(IList<IMtrReference> mtrs, out IList<ushort> variableTypes, out IList<byte[]> values, out sbyte status)
        {
            // Request: function code, user id, MaxReplySize at offset 3, a zero written at offset
            // 5, then one 6-byte triple per reference from offset 9.
            var data = new byte[9 + mtrs.Count * 6];

            CustomBitConverter.SetBytes(data, 0, (byte)DataAccessFunction.GetVariables, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, MaxReplySize, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, 0, IsLittleEndian);

            for (int i = 0; i < mtrs.Count; i++)
            {
                AddMtrToBigEndianArray(data, i * 6 + 9, mtrs[i], IsLittleEndian);
            }

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte) ProtocolMessagePacket.DataAccessObject, data), out answer);
            status = CustomBitConverter.ToSByte(answer.Data[0]);

            // Only a 6-byte minimum is checked here; each entry's bounds are checked inside the
            // loop.
            if (IsError(status, "GetVariables") || answer.Data.Length < 6)
            {
                values = null;
                variableTypes = null;
                return false;
            }


            values = new List<byte[]>();
            variableTypes = new List<ushort>();
            var index = 1;
            
            // Each reply entry is a 2-byte value size, a 2-byte variable type, then that many
            // value bytes. For example, with sizes 2 and 4, the first header sits at 1 to 4, its
            // value at 5 to 6, and the second header starts at 7.
            for (int i = 0; i < mtrs.Count; i++)
            {
                var valueSize = CustomBitConverter.ToUInt16(answer.Data, index, IsLittleEndian);
                var variableType = CustomBitConverter.ToUInt16(answer.Data, index + 2, IsLittleEndian);
                index += 4;

                if (answer.Data.Length < index + valueSize)
                {
                    // Returning here leaves both lists holding the entries decoded so far.
                    return false;
                }
                
                var value = new byte[valueSize];
                for (int j = 0; j < valueSize; j++)
                {
                    value[j] = answer.Data[index + j];
                }

                variableTypes.Add(variableType);
                values.Add(value);
                index += valueSize;
            }

            return true;
        }

        /// <summary>
        /// Writes module, table and row as 2-byte fields at offset, offset+2 and offset+4, in the
        /// byte order chosen by isLittleEndian.
        /// </summary>
        private static void AddMtrToBigEndianArray(byte[] destination, int offset, IMtrReference mtr, bool isLittleEndian)
        {
            CustomBitConverter.SetBytes(destination, offset, mtr.Module, isLittleEndian);
            CustomBitConverter.SetBytes(destination, offset + 2, mtr.Table, isLittleEndian);
            CustomBitConverter.SetBytes(destination, offset + 4, mtr.Row, isLittleEndian);
        }

        /// <summary>
        /// Reverses AddMtrToBigEndianArray: reads three signed 2-byte fields at offset, offset+2
        /// and offset+4 and passes them to the factory.
        /// </summary>
        private void GetMtrToBigEndianArray(byte[] source, int offset, out IMtrReference mtr, bool isLittleEndian)
        {
            mtr = _referenceFactory.CreateHmiMtrReference(
                CustomBitConverter.ToInt16(source, offset, isLittleEndian),
                CustomBitConverter.ToInt16(source, offset + 2, isLittleEndian),
                CustomBitConverter.ToInt16(source, offset + 4, isLittleEndian));
        }
    }
}

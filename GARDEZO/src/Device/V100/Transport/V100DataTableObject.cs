/*
 * Sends table requests over the data table packet and decodes the replies as whole rows, single
 * cells as strings, row counts, column information and column reads. Requests start with a
 * function code and the user id, followed by module, table and often row fields. The first reply
 * byte is the status, except in GetRowCount, which reads its count from the start of the reply
 * with no status check. ReadColumn does the most work: its reply is a sequence of blocks, each
 * holding a compressed stream of fixed-size values. It expands each block into a byte list using
 * literal, repeated, incrementing and zero-terminated runs. The two private helpers convert
 * between runs of up to 8 bytes and 64-bit integers for the incrementing runs.
 */
using System;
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
    public class V100DataTableObject : V100MessageTransportServiceBase, IDataTableObject
    {
        private enum DatatableFunction
        {
            GetRow = 0x01,
            GetCellAsInt32 = 0x02,
            GetCellAsString = 0x03,
            GetRowCount = 0x04,
            GetColumnInfo = 0x07,
            ReadColumn = 0x09,
        }

        public V100DataTableObject(ISyncDeviceProtocol protocol, ILogger logger, short userId = 0, ushort maxReplySize = 512)
            : base(protocol, logger, userId, maxReplySize)
        {
        }

        public bool GetRow(IMtrReference index, out byte[] value, out byte status)
        {
            // Request: function code, user id, then module, table and row at offsets 3, 5 and 7.
            var data = new byte[9];
            CustomBitConverter.SetBytes(data, 0, (byte)DatatableFunction.GetRow, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, index.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, index.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 7, index.Row, IsLittleEndian);

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataTable, data), out answer);
            // The status here is an unsigned byte, unlike the signed status of the data access
            // requests.
            status = answer.Data[0];

            if (IsError(status, "GetRow"))
            {
                value = null;
                return false;
            }

            // Everything after the status byte is returned as the row, with no further parsing.
            value = new byte[answer.Data.Length - 1];
            Buffer.BlockCopy(answer.Data, 1, value, 0, value.Length);
            return true;
        }
        
        public bool GetCellAsString(IMtrReference index, string column, out string value, out byte status)
        {
            var data = new byte[29];
            CustomBitConverter.SetBytes(data, 0, (byte)DatatableFunction.GetCellAsString, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, index.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, index.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 7, index.Row, IsLittleEndian);
            // The column name is a fixed 20-byte field starting at offset 9. Longer names are cut
            // to 20 chars, shorter ones are padded with zero bytes, and each char is sent as its
            // low 8 bits.
            for (var i = 0; i < 20; i++)
            {
                data[i+9] = i < column.Length ? (byte)column[i] : (byte)0x00;
            }
            
            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataTable, data), out answer);
            status = answer.Data[0];

            if (IsError(status, "GetCellAsString"))
            {
                value = null;
                return false;
            }

            // The reply after the status byte is decoded as UTF-8, so any trailing zero bytes the
            // device sends end up in the string.
            value = Encoding.UTF8.GetString(answer.Data, 1, answer.Data.Length - 1);
            return true;
        }

        public int GetRowCount(IMtReference index)
        {
            // Only module and table are sent: 7 bytes made of function, user id, module and table.
            var data = new byte[7];
            CustomBitConverter.SetBytes(data, 0, (byte)DatatableFunction.GetRowCount, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, index.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, index.Table, IsLittleEndian);

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataTable, data), out answer);
            
            // The count is read from reply bytes 0 and 1 as an unsigned 16-bit value.
            return CustomBitConverter.ToUInt16(answer.Data, 0, IsLittleEndian);
        }

        public bool GetColumnInfo(IMtReference index, ushort firstCol, out byte[] value, out byte status)
        {
            // firstCol at offset 7 and MaxReplySize at offset 9 complete the 11-byte request.
            var data = new byte[11];
            CustomBitConverter.SetBytes(data, 0, (byte)DatatableFunction.GetColumnInfo, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, index.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, index.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 7, firstCol, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 9, MaxReplySize, IsLittleEndian);
            
            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte)ProtocolMessagePacket.DataTable, data), out answer);
            status = answer.Data[0];

            if (IsError(status, "GetColumnInfo"))
            {
                value = null;
                return false;
            }

            value = new byte[answer.Data.Length - 1];
            Buffer.BlockCopy(answer.Data, 1, value, 0, value.Length);
            return true;
        }

        public bool ReadColumn(IMtrReference index, ushort rowOffset, IList<int> columnIndexes, out IList<int> byteSizes, out IList<IList<byte>> values, out byte status)
        {
            // The request has 13 fixed bytes (function, user id, module, table, row, rowOffset,
            // MaxReplySize) plus 2 bytes per requested column index. For example, 3 columns give
            // 19 bytes.
            var data = new byte[2 * columnIndexes.Count + 13];
            CustomBitConverter.SetBytes(data, 0, (byte)DatatableFunction.ReadColumn, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, UserId, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, index.Module, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 5, index.Table, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 7, index.Row, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 9, rowOffset, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 11, MaxReplySize, IsLittleEndian);
            for (var i = 0; i < columnIndexes.Count; i++)
            {
                // Column indexes are written high byte first, whatever IsLittleEndian says, and
                // only their low 16 bits are kept.
                data[2*i + 13] = (byte) (columnIndexes[i] >> 8);
                data[2*i + 14] = (byte) (columnIndexes[i]);
            }

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage((byte) ProtocolMessagePacket.DataTable, data), out answer);
            if (answer.Data.Length < 1)
            {
                throw new InvalidDataException("V100TransportService ReadColumn answer data length invalid.");
            }

            status = answer.Data[0];

            if (IsError(status, "ReadColumn"))
            {
                byteSizes = null;
                values = null;
                return false;
            }

            // On any later false return, both lists keep the blocks finished so far.
            byteSizes = new List<int>();
            values = new List<IList<byte>>();
            var offset = 1;

            // The loop runs at least once, so a reply holding only a successful status byte fails
            // the next length check and returns false with empty lists.
            do
            {
                var position = 0;
                var byteList = new List<byte>();
                if (answer.Data.Length < offset + 4)
                {
                    Logger.ErrorWithFormat("V100TransportService ReadColumn answer data length invalid at offset {0}.", offset);
                    return false;
                }
                // count is the whole block length including this 4-byte header, and byteSize is
                // the size in bytes of one value in the block.
                var count = CustomBitConverter.ToInt16(answer.Data, offset, IsLittleEndian);
                var byteSize = CustomBitConverter.ToInt16(answer.Data, offset + 2, IsLittleEndian);
                
                // Decoding stops if a block is shorter than its own header, has a negative value
                // size, or runs past the end of the reply.
                if (count < 4 || byteSize < 0 || answer.Data.Length < offset + count)
                {
                    Logger.ErrorWithFormat("V100TransportService ReadColumn answer data length invalid at offset {0}.", offset);
                    return false;
                }
                
                // From here offset points at the encoded data and count is the data length, so
                // position runs from 0 to count.
                offset += 4;
                count -= 4;
                while (position < count)
                {
                    // The code byte selects the run type: 31 for zero-terminated values, 128 and
                    // above for a repeated value, 64 to 127 for an incrementing sequence, 0 to 15
                    // for literal values. All other codes are rejected.
                    var code = answer.Data[offset + position];
                    if (code == 31)
                    {
                        var length = 0;
                        // A code-31 run consumes the rest of the block: nonzero bytes are copied,
                        // and each zero byte ends one value and pads it with zeros up to byteSize
                        // minus rowOffset bytes.
                        for (++position; position < count; ++position)
                        {
                            var current = answer.Data[offset + position];
                            // This case applies only in the first block (data starting at offset
                            // 5), on the first byte after the code. There, a zero when byteSize
                            // equals rowOffset emits rowOffset zero bytes as one value. Both
                            // terminator branches then clear rowOffset, so later values pad to the
                            // full byteSize.
                            if (offset == 5 && position == 1 && (current == 0 && byteSize == rowOffset))
                            {
                                for (var i = length; i < rowOffset; ++i)
                                {
                                    byteList.Add(0);
                                }

                                length = 0;
                                rowOffset = 0;
                            }
                            else if (current != 0)
                            {
                                byteList.Add(current);
                                ++length;
                            }
                            else
                            {
                                // For example, byteSize 4 and rowOffset 1 with data 'A' 0 'B' 'C'
                                // 0 gives A 0 0, then B C 0 0, because rowOffset is cleared after
                                // the first value.
                                for (var i = length; i < byteSize - rowOffset; ++i)
                                {
                                    byteList.Add(0);
                                }

                                length = 0;
                                rowOffset = 0;
                            }
                        }
                    }
                    else if (code >= 128)
                    {
                        // The low 7 bits plus 2 give the number of copies of the single value that
                        // follows the code. For example, code 0x81 with byteSize 2 and bytes 12 34
                        // appends 12 34 three times and advances position by 3.
                        var repeatCount = (code & 127) + 2;
                        // The value fills the byteSize bytes after the code, so its last byte must
                        // lie before the end of the reply.
                        if (offset + position + byteSize >= answer.Data.Length)
                        {
                            Logger.ErrorWithFormat(
                                "V100TransportService ReadColumn answer data is too short (count={0}, {1}>={2}).", repeatCount,
                                offset + position + byteSize, answer.Data.Length);
                            return false;
                        }
                        for (var i = 0; i < repeatCount; ++i)
                        {
                            for (var j = 0; j < byteSize; ++j)
                            {
                                byteList.Add(answer.Data[offset + position + j + 1]);
                            }
                        }

                        position += byteSize + 1;
                    }
                    else if (code >= 64)
                    {
                        // The byteSize bytes after the code are read as the last value of the
                        // sequence, always little-endian whatever IsLittleEndian says. Sizes above
                        // 8 bytes fail here.
                        if (!ReadNBytesFromArray(answer.Data, byteSize, offset + position + 1, true, out var lastValue))
                        {
                            Logger.ErrorWithFormat(
                                "V100TransportService ReadColumn over 8 bytes log incremental values are not supported (mt={0},{1}, bs={2}).", index.Module, index.Table, byteSize);
                            return false;
                        }
                        // The sequence ends at lastValue and counts up by one. For example, code
                        // 0x41 gives 3 values, so a last value of 10 yields 8, 9 and 10, each
                        // written as byteSize little-endian bytes.
                        var repeatCount = (code & 63) + 2;
                        var nextValue = lastValue - repeatCount + 1L;
                        var startIndex = byteList.Count;
                        // Zero-filled space is added first because WriteNBytesToArray only
                        // overwrites existing entries and rejects writes past the end.
                        byteList.AddRange(new byte[repeatCount * byteSize]);
                        for (var i = 0; i < repeatCount; ++i)
                        {
                            if (!WriteNBytesToArray(byteList, byteSize, startIndex + i * byteSize, true, nextValue))
                            {
                                Logger.ErrorWithFormat("V100TransportService ReadColumn failed to write bytes to output array.");
                                return false;
                            }

                            ++nextValue;
                        }

                        position += byteSize + 1;
                    }
                    else
                    {
                        if ((code & 240) != 0)
                        {
                            Logger.ErrorWithFormat("V100TransportService ReadColumn unsupported command({0}) in get datatable column message.", code);
                            return false;
                        }
                        // The low 4 bits plus 1 give how many byteSize values are copied
                        // unchanged. For example, code 0x02 with byteSize 2 copies 3 values (6
                        // bytes) and advances position by 7.
                        var valueCount = (code & 15) + 1;
                        var byteCount = valueCount * byteSize;
                        if (offset + position + byteCount >= answer.Data.Length)
                        {
                            Logger.ErrorWithFormat(
                                "V100TransportService ReadColumn answer data is too short (count={0}, {1}>={2}).", valueCount,
                                offset + position + byteCount, answer.Data.Length);
                            return false;
                        }
                        for (var i = 0; i < byteCount; ++i)
                        {
                            byteList.Add(answer.Data[offset + position + i + 1]);
                        }

                        position += valueCount * byteSize + 1;
                    }
                }

                // Each block records its value size next to its expanded bytes, so the two lists
                // stay aligned by index.
                byteSizes.Add(byteSize);
                values.Add(byteList);
                // offset already skipped the header, so adding the data length lands on the next
                // block header.
                offset += count;
            } while (offset < answer.Data.Length);

            return true;
        }

        /// <summary>
        /// Stores the low bytes of value into existing list slots, lowest byte first when
        /// littleEndian is true and last otherwise. For example, 0x0102 in 2 bytes little-endian
        /// gives 02 01. It returns false for more than 8 bytes or a write past the end.
        /// </summary>
        private static bool WriteNBytesToArray(IList<byte> dst, int bytes, int offset, bool littleEndian, long value)
        {
            if (bytes > 8 || offset + bytes > dst.Count)
                return false;
            if (littleEndian)
            {
                for (var index = 0; index < bytes; ++index)
                    dst[offset + index] = (byte)((value >> index * 8) & byte.MaxValue);
            }
            else
            {
                for (var index = 0; index < bytes; ++index)
                    dst[offset + bytes - index - 1] = (byte)((value >> index * 8) & byte.MaxValue);
            }

            return true;
        }

        /// <summary>
        /// Assembles bytes from src into an unsigned value in the given order and returns it as a
        /// long. A negative offset, a size outside 1 to 8, or a run past the end returns false with
        /// value 0.
        /// </summary>
        private static bool ReadNBytesFromArray(IList<byte> src, int bytes, int offset, bool littleEndian,
            out long value)
        {
            value = 0L;
            if (offset < 0 || bytes < 1 || (bytes > 8 || src.Count < offset + bytes))
                return false;
            ulong result = 0;
            if (littleEndian)
            {
                for (var index = 0; index < bytes; ++index)
                    result |= (ulong)src[offset + index] << index * 8;
            }
            else
            {
                for (var index = 0; index < bytes; ++index)
                    result |= (ulong)src[offset + bytes - index - 1] << index * 8;
            }

            if ((value & (1 << 8 * bytes - 1)) != 0L)
            {
                for (var index = bytes; index < 8; ++index)
                    result |= (ulong)byte.MaxValue << index;
            }

            value = (long)result;
            return true;
        }
    }
}

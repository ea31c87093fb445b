// Stand-in for the virtual file system of an NX drive (a device we lack): pools of records in flash.
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// VFS object (0x04). A record is addressed by pool, directory type and number, file type and
    /// number, record type and number. READ [5, address(14), block(2)] → [status(2), block(2),
    /// record length(2), block length(2), data]: status 0 while the block holds data, EndOfRecord past
    /// it, NotFound for an absent record. WRITE_WITH_RESPONSE [operation(2), pool(2)] opens (10),
    /// closes (11) or erases (7) a pool → [status(2)]; [object(2), address(14), block(2), length(2),
    /// data] writes into the open pool: a record's blocks come last-numbered first and block 1 ends it.
    /// </summary>
    public class NxVfsObject : IHmiObject
    {
        public const ushort Ok = 0;
        public const ushort EndOfRecord = 1;
        public const ushort NotFound = 2;
        public const ushort PoolNotOpen = 3;
        public const ushort AlreadyClosed = 9;
        public const ushort AlreadyOpen = 10;

        private const ushort RecordObject = (ushort)VfsCommand.VFS_RECORD_OBJ;
        private const int BlockSize = 200;
        private const int HeaderSize = 18;
        private const int NoPool = -1;

        private readonly Dictionary<string, byte[]> _pending = new Dictionary<string, byte[]>();

        public byte Number => (byte)TransportObject.NX_VFS_OBJECT;

        /// <summary>
        /// Records by address ("pool.dirType.dirNumber.fileType.fileNumber.recordType.recordNumber").
        /// </summary>
        public Dictionary<string, byte[]> Records { get; } = new Dictionary<string, byte[]>();

        public int OpenPool { get; private set; } = NoPool;

        public static string Address(ushort pool, ushort directoryType, ushort directoryNumber, ushort fileType,
            ushort fileNumber, ushort recordType, ushort recordNumber)
        {
            return string.Join(".", pool, directoryType, directoryNumber, fileType, fileNumber, recordType, recordNumber);
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            if (type == MessageType.READ)
            {
                return Read(data);
            }
            var operation = CustomBitConverter.ToUInt16(data, 0, false);
            var pool = CustomBitConverter.ToUInt16(data, 2, false);
            if (data.Length == 4)
            {
                return Status(Command((VfsOperation)operation, pool));
            }
            if (pool != OpenPool)
            {
                return Status(PoolNotOpen);
            }
            if (operation == RecordObject)
            {
                Write(AddressOf(data), CustomBitConverter.ToUInt16(data, 16, false),
                    data.Skip(HeaderSize + 2).Take(CustomBitConverter.ToUInt16(data, HeaderSize, false)).ToArray());
            }
            return Status(Ok);
        }

        private ushort Command(VfsOperation operation, ushort pool)
        {
            switch (operation)
            {
                case VfsOperation.Open:
                    if (OpenPool == pool)
                    {
                        return AlreadyOpen;
                    }
                    OpenPool = pool;
                    return Ok;
                case VfsOperation.Close:
                    if (OpenPool != pool)
                    {
                        return AlreadyClosed;
                    }
                    OpenPool = NoPool;
                    return Ok;
                case VfsOperation.Erase:
                    foreach (var address in Records.Keys.Where(key => key.StartsWith(pool + ".")).ToList())
                    {
                        Records.Remove(address);
                    }
                    return Ok;
                default:
                    return NotFound;
            }
        }

        private void Write(string address, ushort block, byte[] data)
        {
            _pending[address] = _pending.TryGetValue(address, out var earlier) ? CustomBitConverter.Combine(earlier, data) : data;
            if (block <= 1)
            {
                Records[address] = _pending[address];
                _pending.Remove(address);
            }
        }

        private byte[] Read(byte[] data)
        {
            if (CustomBitConverter.ToUInt16(data, 0, false) != RecordObject || !Records.TryGetValue(AddressOf(data), out var record))
            {
                return Status(NotFound);
            }
            var block = CustomBitConverter.ToUInt16(data, 16, false);
            var start = (block - 1) * BlockSize;
            if (block < 1 || (block > 1 && start >= record.Length))
            {
                return Status(EndOfRecord);
            }
            var payload = record.Skip(start).Take(BlockSize).ToArray();
            var head = new byte[8];
            CustomBitConverter.SetBytes(head, 2, block, false);
            CustomBitConverter.SetBytes(head, 4, (ushort)record.Length, false);
            CustomBitConverter.SetBytes(head, 6, (ushort)payload.Length, false);
            return CustomBitConverter.Combine(head, payload);
        }

        private static string AddressOf(byte[] data)
        {
            Func<int, ushort> word = offset => CustomBitConverter.ToUInt16(data, offset, false);
            return Address(word(2), word(4), word(6), word(8), word(10), word(12), word(14));
        }

        private static byte[] Status(ushort status)
        {
            return CustomBitConverter.GetBytes(status, false);
        }
    }
}

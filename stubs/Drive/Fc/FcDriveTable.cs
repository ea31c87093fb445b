// Stand-in for the parameter database and file store of a VLT drive answering the FC protocol.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// The drive's state shared by every connection: a small VLT parameter table and a few files.
    /// File id 0 is the directory, packed FCFileHeader records whose record i describes file id i,
    /// so record 0 describes the directory itself.
    /// </summary>
    public class FcDriveTable
    {
        private const BasicCharacteristicsFlags ReadOnly = BasicCharacteristicsFlags.ReadOnly;
        private const BasicCharacteristicsFlags ReadOnlyArray = BasicCharacteristicsFlags.ReadOnly | BasicCharacteristicsFlags.Array;

        /// <summary>
        /// Offsets of one FCFileHeader record (see GARDEZO.Communication.FC.FileSystem.FCFileHeader).
        /// </summary>
        private const int HeaderFixedLength = 9;

        private readonly Dictionary<ushort, FcParameter> _parameters = new Dictionary<ushort, FcParameter>();
        private readonly List<(string Name, ushort Type, ushort Version, byte[] Data)> _files = new List<(string, ushort, ushort, byte[])>();

        /// <summary>
        /// Lock held by whoever reads or changes the table.
        /// </summary>
        public object SyncRoot { get; } = new object();

        /// <summary>
        /// The number of a file telegram that the line loses in the next burst (0: none), as noise
        /// on a real line would.
        /// </summary>
        public byte LostFileTelegram { get; set; }

        public FcDriveTable()
        {
            Add(new FcParameter { Number = 2, Name = "Motor Speed Unit", DataType = FcDataType.UInt8, Flags = BasicCharacteristicsFlags.TextAvailable, UpperLimit = 1, Values = new long[] { 1 }, Texts = new List<string> { "RPM", "Hz" } });
            Add(new FcParameter { Number = 302, Name = "Minimum Reference", DataType = FcDataType.Int32, ConversionIndex = -3, LowerLimit = -999999999, UpperLimit = 999999999, Values = new long[] { 0 } });
            Add(new FcParameter { Number = 303, Name = "Maximum Reference", DataType = FcDataType.Int32, ConversionIndex = -3, LowerLimit = -999999999, UpperLimit = 999999999, Default = 1500000, Values = new long[] { 1500000 } });
            Add(new FcParameter { Number = 412, Name = "Motor Speed High Limit [Hz]", HelpText = "Highest output frequency", DataType = FcDataType.UInt16, Unit = 28, ConversionIndex = -1, UpperLimit = 5000, Default = 650, Values = new long[] { 650 } });
            Add(new FcParameter { Number = 1502, Name = "kWh Counter", DataType = FcDataType.UInt32, Flags = ReadOnly, UpperLimit = uint.MaxValue, Values = new long[] { 1234 } });
            Add(new FcParameter { Number = 1530, Name = "Alarm Log: Error Code", DataType = FcDataType.UInt8, Flags = ReadOnlyArray, UpperLimit = 255, Elements = 10, Values = new long[] { 14, 7, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new FcParameter { Number = 1531, Name = "Alarm Log: Value", DataType = FcDataType.Int16, Flags = ReadOnlyArray, LowerLimit = short.MinValue, UpperLimit = short.MaxValue, Elements = 10, Values = new long[] { 12, 520, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new FcParameter { Number = 1532, Name = "Alarm Log: Time", DataType = FcDataType.UInt32, Flags = ReadOnlyArray, Unit = 4, UpperLimit = uint.MaxValue, Elements = 10, Values = new long[] { 3600, 7260, 0, 0, 0, 0, 0, 0, 0, 0 } });
            Add(new FcParameter { Number = 1551, Name = "Serial Number", DataType = FcDataType.Text, Flags = ReadOnly, Texts = new List<string> { "123456" } });
            Add(new FcParameter { Number = 1563, Name = "Drive Name", DataType = FcDataType.Text, Texts = new List<string> { "Stand-in drive" } });
            // Hidden from the PC list, so the data model scan leaves it out.
            Add(new FcParameter { Number = 1600, Name = "Control Word", DataType = FcDataType.UInt16, AdditionalFlags = AdditionalCharacteristicsFlags.LcpAccessMsb, UpperLimit = ushort.MaxValue, Values = new long[] { 0 } });
            Add(new FcParameter { Number = 1603, Name = "Status Word", DataType = FcDataType.BitSequence, Flags = ReadOnly, UpperLimit = ushort.MaxValue, Values = new long[] { 0x0003 } });
            Add(new FcParameter { Number = 1617, Name = "Speed [RPM]", DataType = FcDataType.Int32, Flags = ReadOnly, Unit = 11, LowerLimit = -30000, UpperLimit = 30000, Values = new long[] { 750 } });

            AddFile("AlarmLog.txt", 1, 1, Encoding.ASCII.GetBytes("14 Earth fault 12\n7 DC over voltage 520\n"));
            AddFile("Backup.bin", 2, 1, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray());
        }

        private void Add(FcParameter parameter) => _parameters[parameter.Number] = parameter;

        private void AddFile(string name, ushort fileType, ushort version, byte[] data) => _files.Add((name, fileType, version, data));

        /// <summary>
        /// Null for a number the drive does not know.
        /// </summary>
        public FcParameter Find(ushort number) => _parameters.TryGetValue(number, out var parameter) ? parameter : null;

        /// <summary>
        /// The contents of a file id: 0 the directory, i the file of directory record i; null if
        /// there is none.
        /// </summary>
        public byte[] GetFile(ushort fileId)
        {
            if (fileId == 0)
            {
                return BuildDirectory();
            }

            return fileId <= _files.Count ? _files[fileId - 1].Data : null;
        }

        private byte[] BuildDirectory()
        {
            var names = new List<string> { "." };
            names.AddRange(_files.Select(f => f.Name));
            var size = (uint)names.Sum(n => HeaderFixedLength + Encoding.UTF8.GetByteCount(n));

            var records = new List<byte[]> { BuildHeader(".", 0, 1, size) };
            records.AddRange(_files.Select(f => BuildHeader(f.Name, f.Type, f.Version, (uint)f.Data.Length)));
            return CustomBitConverter.Combine(records.ToArray());
        }

        /// <summary>
        /// One record as FCFileHeader reads it: length, type, version, size (big endian), name.
        /// </summary>
        private static byte[] BuildHeader(string name, ushort fileType, ushort version, uint size)
        {
            var nameBytes = CustomBitConverter.GetBytes(name);
            var record = new byte[HeaderFixedLength + nameBytes.Length];
            record[0] = (byte)record.Length;
            record.SetBytes(1, fileType, false);
            record.SetBytes(3, version, false);
            record.SetBytes(5, size, false);
            record.SetBytes(HeaderFixedLength, nameBytes);
            return record;
        }
    }
}

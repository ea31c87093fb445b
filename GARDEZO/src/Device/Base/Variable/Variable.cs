/*
 * Declares variable types: a time counter read and written over a byte buffer, and a plain
 * Variable with application and firmware subclasses. The subclasses pass type, address, module,
 * table, row and name unchanged to VariableBase and add nothing more.
 */
using GARDEZO.Device.Base.Variable;

namespace GARDEZO.Device.Base.Variable
{
    public class TimeCounterVariable : Common.Utils.Base.DataPointerBase, Core.Common.Variable.ITimeCounterVariable
    {
        /// <summary>
        /// Seven bytes hold two for years, two for days, then one each for hours, minutes and
        /// seconds.
        /// </summary>
        private const int Size = 7;

        /// <summary>
        /// Without a buffer, a new zeroed seven-byte array is used and offset is forced to 0; with
        /// a buffer, the fields start at the given offset.
        /// </summary>
        public TimeCounterVariable(byte[] data = null, int offset = 0 , bool isLittleEndian = false)
            : base(data??new byte[Size], data==null?0:offset, isLittleEndian)
        {
        }

        /// <summary>
        /// The two-byte fields use the byte order chosen at construction.
        /// </summary>
        public ushort Years
        {
            get { return Common.Utils.Conversion.CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            set { Common.Utils.Conversion.CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public ushort Days
        {
            get { return Common.Utils.Conversion.CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian); }
            set { Common.Utils.Conversion.CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        /// <summary>
        /// Hours, Minutes and Seconds are single bytes at 4, 5 and 6 past Offset.
        /// </summary>
        public byte Hours
        {
            get { return Common.Utils.Conversion.CustomBitConverter.ToByte(ar, Offset + 4, IsLittleEndian); }
            set { Common.Utils.Conversion.CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
        }

        public byte Minutes
        {
            get { return Common.Utils.Conversion.CustomBitConverter.ToByte(ar, Offset + 5, IsLittleEndian); }
            set { Common.Utils.Conversion.CustomBitConverter.SetBytes(ar, Offset + 5, value, IsLittleEndian); }
        }

        public byte Seconds
        {
            get { return Common.Utils.Conversion.CustomBitConverter.ToByte(ar, Offset + 6, IsLittleEndian); }
            set { Common.Utils.Conversion.CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
        }
    }
}

namespace GARDEZO.Device.Base.Variable
{
    public class ApplicationVariable : Variable
    {
        public ApplicationVariable(ushort type, uint address, short module, short table, short row, string name) : base(type, address, module, table, row, name)
        {
        }
    }
}

namespace GARDEZO.Device.Base.Variable
{
    public class FirmwareVariable : Variable
    {
        public FirmwareVariable(ushort type, uint address, short module, short table, short row, string name) : base(type, address, module, table, row, name)
        {
        }
    }
}

namespace GARDEZO.Device.Base.Variable
{
    public class Variable : VariableBase
    {
        public Variable(ushort type, uint address, short module, short table, short row, string name) : base(type, address, module, table, row, name)
        {
        }
    }
}

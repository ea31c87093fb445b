// Stand-in for one column of a V100 drive's data table (a device we lack): name, wire type and size.
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// A data table column as the drive describes it in GetColumnInfo: its name, its type number
    /// (an IEC type, or 800 + length for a fixed-length string) and its size in bytes.
    /// </summary>
    public class V100Column
    {
        public V100Column(string name, ushort type, int size = 0)
        {
            Name = name;
            Type = type;
            Size = size != 0 ? size : IecTypeConverter.GetIecSize(type);
        }

        public string Name { get; }

        public ushort Type { get; }

        public int Size { get; }

        /// <summary>A 16-bit signed column, the type of module/table/row links.</summary>
        public static V100Column Int(string name) => new V100Column(name, (ushort)IecDataType.Int16);

        /// <summary>A fixed-length string column of length bytes.</summary>
        public static V100Column Chars(string name, int length) => new V100Column(name, (ushort)(800 + length));

        /// <summary>The three columns of a link to another table's row: name_MODULE, name_TABLE, name.</summary>
        public static V100Column[] Link(string name)
        {
            return new[] { Int(name + "_MODULE"), Int(name + "_TABLE"), Int(name) };
        }
    }
}

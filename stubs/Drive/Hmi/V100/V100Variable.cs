// Stand-in for one variable in a V100 drive's memory (a device we lack): type, value and name.
using GARDEZO.Common.Utils.Conversion;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// A drive variable: IEC type, value bytes (little-endian, as the V100 sends values), the name
    /// the data access object finds it by and, for a parameter, its limits.
    /// </summary>
    public class V100Variable
    {
        public V100Variable(string name, ushort type, object value, bool readOnly = false)
        {
            Name = name;
            Type = type;
            ReadOnly = readOnly;
            Value = value;
        }

        public string Name { get; }

        public ushort Type { get; }

        public bool ReadOnly { get; }

        /// <summary>
        /// Lowest value a write may give a parameter, null for none.
        /// </summary>
        public int? Min { get; set; }

        /// <summary>
        /// Highest value a write may give a parameter, null for none.
        /// </summary>
        public int? Max { get; set; }

        public byte[] Bytes { get; set; }

        public object Value
        {
            get => IecTypeConverter.GetValue(Bytes, 0, Type, true, Bytes.Length);
            set
            {
                var bytes = IecTypeConverter.GetBinaryValue(value, Type, true);
                // Strings go out NUL-terminated.
                Bytes = IecTypeConverter.IsStringType(Type) ? CustomBitConverter.Combine(bytes, new byte[1]) : bytes;
            }
        }
    }
}

// Stand-in for the variable memory of an NX drive (a device we lack): typed values by wire reference.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// The drive's variables, keyed as references travel on the wire: a firmware index -n as n, an
    /// application index n as 0x8000 | n (NXReferenceConverter), ids apart. Values are big-endian.
    /// </summary>
    public class NxVariables
    {
        private readonly Dictionary<ushort, NxVariable> _byIndex = new Dictionary<ushort, NxVariable>();
        private readonly Dictionary<ushort, NxVariable> _byId = new Dictionary<ushort, NxVariable>();

        public NxVariable AddIndex(short index, ushort dataType, double value, string name = null)
        {
            var variable = new NxVariable(dataType, value, name);
            _byIndex[WireReference(index)] = variable;
            return variable;
        }

        public void AddId(short id, NxVariable variable)
        {
            _byId[(ushort)id] = variable;
        }

        public NxVariable ByIndex(short index)
        {
            return Find(WireReference(index), false);
        }

        /// <summary>
        /// The variable a wire reference names, or null.
        /// </summary>
        public NxVariable Find(ushort reference, bool byId)
        {
            return (byId ? _byId : _byIndex).TryGetValue(reference, out var variable) ? variable : null;
        }

        public static ushort WireReference(short index)
        {
            return index > 0 ? (ushort)(index | 0x8000) : (ushort)System.Math.Abs(index);
        }
    }

    /// <summary>
    /// One typed drive variable.
    /// </summary>
    public class NxVariable
    {
        public NxVariable(ushort dataType, double value, string name = null)
        {
            DataType = dataType;
            Name = name;
            Value = value;
        }

        public ushort DataType { get; }

        public string Name { get; }

        public double Value { get; set; }

        /// <summary>
        /// Lowest value a write may give a parameter, null for none.
        /// </summary>
        public int? Min { get; set; }

        /// <summary>
        /// Highest value a write may give a parameter, null for none.
        /// </summary>
        public int? Max { get; set; }

        public int Size => IecTypeConverter.GetIecSize(DataType);

        public byte[] Bytes
        {
            get
            {
                var bytes = new byte[Size];
                IecTypeConverter.SetValue(bytes, 0, DataType, false, Value);
                return bytes;
            }
            set => Value = System.Convert.ToDouble(IecTypeConverter.GetValue(value, 0, DataType, false));
        }
    }
}

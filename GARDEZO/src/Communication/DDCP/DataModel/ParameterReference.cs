using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// A 4-byte reference: number (2), index (1), setup (1). LastParameterIndex, AllIndices and
    /// Type are held in memory only and are not part of AsBinary.
    /// </summary>
    public class ParameterReference : DataPointerBase, IParameterReference, IFcReference
    {
        /// <summary>
        /// Matches the 4 bytes AsBinary returns and the 4-byte buffer made when no data is given.
        /// </summary>
        internal const int Size = 4;

        /// <summary>
        /// Constructor for the ParameterReference object.
        /// </summary>
        /// <param name="number">The parameter number or the menu number.</param>
        /// <param name="index">The parameter index (used when the parameter is an array).</param>
        /// <param name="setup">The desired setup.</param>
        /// <param name="type">The type of parameter (actual, monitor, static, extended parameter reading)</param>
        public ParameterReference(ushort number, byte index = 0, byte setup = 0, ushort type = 0)
            : this()
        {
            // The this() call gives a fresh 4-byte buffer at offset 0, so these setters write into
            // that buffer.
            ParameterOrMenuNumber = number;
            ParameterIndex = index;
            ParameterSetup = setup;
            Type = type;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ParameterReference(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data == null ? new byte[] { 0x00, 0x00, 0x00, 0x00 } : data, data == null ? 0 : offset, isLittleEndian)
        {

        }
        
        /// <summary>
        /// Gets or sets the parameter number or the menu number.
        /// </summary>
        public ushort ParameterOrMenuNumber
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            private set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the parameter index (used when the parameter is an array).
        /// </summary>
        public byte ParameterIndex
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian); }
            private set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        /// <summary>
        /// Gets or sets the desired setup.
        /// </summary>
        public byte ParameterSetup
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian); }
            private set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
        }

        /// <summary>
        /// Not stored in the byte layout.
        /// </summary>
        public byte LastParameterIndex { get; set; }

        public bool AllIndices { get; set; }

        /// <summary>
        /// Only these 4 bytes are sent. Type, LastParameterIndex and AllIndices are left out.
        /// </summary>
        public byte[] AsBinary => CustomBitConverter.ToByteArray(ar, Offset, 4);

        public ushort Type { get; set; }
    }
}

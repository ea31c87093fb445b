using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ScreenActionResponse : CommandParameterResponse
    {
        /// <summary>
        /// The base record plus two 2-byte ids. Since new hides the base Size, a call through a
        /// base reference gets the base size.
        /// </summary>
        internal new int Size => CommandParameterResponse.Size + 2 + 2;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ScreenActionResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort TextId
        {
            // Read right after the base record, at offset CommandParameterResponse.Size.
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort HelpId
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size + 2, IsLittleEndian); }
        }

    }
}

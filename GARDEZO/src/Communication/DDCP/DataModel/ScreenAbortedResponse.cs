using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ScreenAbortedResponse : CommandParameterResponse
    {
        /// <summary>
        /// Base response followed by text id and help id, 2 bytes each. new hides the base Size, so
        /// a caller sees this Size only through this type.
        /// </summary>
        internal new int Size => CommandParameterResponse.Size + 2 + 2;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ScreenAbortedResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort TextId
        {
            // The fields start where the base response ends. They depend on the static base Size,
            // not on this class's Size.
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

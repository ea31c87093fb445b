using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ScreenOverlayResponse : CommandParameterResponse
    {
        /// <summary>
        /// The base record plus text id and help id, 2 bytes each. This new member hides the base
        /// Size and is not an override.
        /// </summary>
        internal new int Size => CommandParameterResponse.Size + 2 + 2;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ScreenOverlayResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort TextId
        {
            // The ids follow the base record directly. Their offsets rely on the base's static
            // Size.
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

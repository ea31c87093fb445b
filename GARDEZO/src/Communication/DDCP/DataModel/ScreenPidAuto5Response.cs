using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ScreenPidAuto5Response : CommandParameterResponse
    {
        /// <summary>
        /// Base + feedback text id (2) + help id (2) + adjust-ok text id (2) + 32-bit value (4), so
        /// 10 bytes follow the base record.
        /// </summary>
        internal new int Size => CommandParameterResponse.Size + 2 + 2 + 2 + 4;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ScreenPidAuto5Response(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        public ushort TextIdFeedback
        {
            // The first field after the base record.
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort HelpId
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size + 2, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort TextIdAdjustOk
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size + 4, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public int ValueToFeedback
        {
            // A 4-byte signed value at base + 6, after the three 2-byte ids.
            get { return CustomBitConverter.ToInt32(ar, Offset + CommandParameterResponse.Size + 6, IsLittleEndian); }
        }

    }
}

using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ScreenProgressResponse : CommandParameterResponse
    {
        /// <summary>
        /// Base + step text id (2) + help id (2) + "of" text id (2) + actual step (1) + max steps
        /// (1), so 8 bytes follow the base record.
        /// </summary>
        internal new int Size => CommandParameterResponse.Size + 2 + 2 + 2 + 1 + 1;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ScreenProgressResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public ushort TextIdStep
        {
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
        public ushort TextIdOf
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + CommandParameterResponse.Size + 4, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public byte ActualStep
        {
            // Two single bytes close the record: actual step at base + 6 and max steps at base +
            // 7.
            get { return CustomBitConverter.ToByte(ar, Offset + CommandParameterResponse.Size + 6, IsLittleEndian); }
        }

        /// <summary>
        /// Unused element.
        /// </summary>
        public byte MaxSteps
        {
            get { return CustomBitConverter.ToByte(ar, Offset + CommandParameterResponse.Size + 7, IsLittleEndian); }
        }

    }
}

/*
 * Reads one fixed six-byte alarm description record starting at Offset: an alarm number, a text id
 * and a help text id, each a 16-bit value read with the endianness given to the constructor. Each
 * property decodes its bytes again on every get, so nothing is cached.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.Alarms
{
    public class AlarmDescription : DataPointerBase, IAlarmDescription
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal AlarmDescription(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Three two-byte fields at offsets 0, 2 and 4 give 6 bytes, so a record placed directly
        /// after this one starts at Offset + 6.
        /// </summary>
        internal static int Size => 6;

        
        public ushort AlarmNumber
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
        }
        
        public ushort TextId
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian); }
        }

        public ushort HelpTextId
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian); }
        }
    }
}

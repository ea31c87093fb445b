/*
 * Reads three 16-bit status line values at offsets 0, 2 and 4, followed by an alarm text whose
 * length the caller supplies.
 */
namespace GARDEZO.Communication.DDCP.Alarms
{
    using System.Text;
    using Common.Utils.Base;
    using Common.Utils.Conversion;
    using Core.Transport.DDCP.Alarms;

    public class StatusLines : DataPointerBase, IStatusLines
    {
        #region Constructor

        private readonly byte _alarmTextLength;

        public StatusLines(byte alarmTextLength, byte[] data = null, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
            _alarmTextLength = alarmTextLength;
        }

        #endregion

        public ushort StatusLine1 => CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
        public ushort StatusLine2 => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
        public ushort StatusLine3 => CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian);
        /// <summary>
        /// The text is UTF-16 little-endian whatever IsLittleEndian says, at two bytes per unit:
        /// length 4 reads 8 bytes from Offset + 6, and length 0 gives null rather than an empty
        /// string.
        /// </summary>
        public string AlarmText => _alarmTextLength == 0 ? null : Encoding.Unicode.GetString(CustomBitConverter.ToByteArray(ar, Offset + 6, _alarmTextLength * 2), 0, _alarmTextLength * 2);
    }
}

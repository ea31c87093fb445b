/*
 * Decodes an alarm status reply whose 16-bit header at Offset packs three 5-bit counts and a
 * direction bit, followed by the trip-lock, trip and warning alarm numbers as consecutive 16-bit
 * values. Each list property rereads the header and walks its own slice on every access.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.Alarms;

namespace GARDEZO.Communication.DDCP.Alarms
{
    public class AlarmResponse : DataPointerBase, IAlarmResponse
    {
        internal AlarmResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        public IList<ushort> TripLockAlarms => GetAlarms(2, NumberOfTripLockAlarms);

        /// <summary>
        /// Trip alarms start after the header and the trip-lock entries. For example, header 0x0843
        /// gives 1 trip-lock, 1 trip and 1 warning, so trip alarms begin at 4 and warnings at 6.
        /// </summary>
        public IList<ushort> TripAlarms => GetAlarms(2 + NumberOfTripLockAlarms * 2, NumberOfTripAlarms);

        public IList<ushort> Warnings => GetAlarms(2 + NumberOfTripLockAlarms*2 + NumberOfTripAlarms*2, NumberOfWarnings);

        /// <summary>
        /// A clear bit 0 of the header means clockwise, so header 0x0843 reports false.
        /// </summary>
        public bool MotorRotatingClockwise => (NumberOfAlarms & 1) == 0;

        private ushort NumberOfAlarms => CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Each count is 5 bits, so at most 31 alarms fit in each list.
        /// </summary>
        private byte NumberOfTripLockAlarms => (byte)((NumberOfAlarms & 0xF800) >> 11);

        private byte NumberOfTripAlarms => (byte)((NumberOfAlarms & 0x7C0) >> 6);

        private byte NumberOfWarnings => (byte)((NumberOfAlarms & 0x3E) >> 1);

        /// <summary>
        /// The offset argument is relative to Offset, and a count of zero returns an empty list.
        /// </summary>
        private IList<ushort> GetAlarms(int offset, byte numberOfAlarms)
        {
            var list = new List<ushort>();
            for (var i = 0; i < numberOfAlarms; i++)
            {
                list.Add(CustomBitConverter.ToUInt16(ar, Offset + offset + (i * 2), IsLittleEndian));
            }
            return list;
        }
    }
}

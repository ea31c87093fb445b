/*
 * Decodes one logged snapshot of motor values whose layout depends on the parent's IsVerBelowOne
 * flag. When it is true, motor current is 16-bit and voltage and DC link sit at 6 and 8. Otherwise
 * current is 32-bit, and both later fields shift two bytes to 8 and 10.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.Alarms;

namespace GARDEZO.Communication.DDCP.Alarms
{
    public class AlarmSnapshot : DataPointerBase, IAlarmSnapshot
    {
        private readonly LogAlarmData _parent;

        /// <summary>
        /// The parent is dereferenced by MotorCurrent, MotorVoltage and DcLinkVoltage, so passing
        /// null makes those getters throw.
        /// </summary>
        internal AlarmSnapshot(LogAlarmData parent, byte[] data = null, int offset = 0, bool isLittleEndian = true)
            :base(data, offset, isLittleEndian)
        {
            _parent = parent;
        }

        public short ExternalReference => CustomBitConverter.ToInt16(ar, Offset, IsLittleEndian);

        public short MotorFrequency => CustomBitConverter.ToInt16(ar, Offset + 2, IsLittleEndian);

        public int MotorCurrent
        {
            get
            {
                if (_parent.IsVerBelowOne)
                {
                    return CustomBitConverter.ToInt16(ar, Offset + 4, IsLittleEndian);
                }

                return CustomBitConverter.ToInt32(ar, Offset + 4, IsLittleEndian);
            }
        }

        public short MotorVoltage
        {
            get
            {
                // The extra 2 bytes skip the upper half of the 32-bit motor current.
                return CustomBitConverter.ToInt16(ar, Offset + (_parent.IsVerBelowOne ? 6 : 6 + 2), IsLittleEndian);
            }
        }

        public short DcLinkVoltage
        {
            get
            {
                return CustomBitConverter.ToInt16(ar, Offset + (_parent.IsVerBelowOne ? 8 : 8 + 2), IsLittleEndian);
            }
        }
    }
}

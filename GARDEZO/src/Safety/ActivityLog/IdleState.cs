/*
 * Decodes two status bytes into ten idle flags, eight from the first byte and two from the second.
 * Each byte is wrapped in an IdleStatePart over the same buffer, and each flag property asks its
 * part for one bit index.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Safety.ActivityLog;
using GARDEZO.Safety.Monitoring;

namespace GARDEZO.Safety.ActivityLog
{
    public class IdleState : DataPointerBase, IIdleState
    {
        internal IdleState(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
            // Byte1 reads at offset and Byte2 at offset + 1 of the same data array.
            Byte1 = new IdleStatePart(data, offset, isLittleEndian);
            Byte2 = new IdleStatePart(data, offset + 1, isLittleEndian);
        }

        internal IdleStatePart Byte1 { get; private set; }

        internal IdleStatePart Byte2 { get; private set; }

        public bool Ss1Idle
        {
            get { return Byte1.GetBoolValue(0); }
        }

        public bool Ss2Idle
        {
            get { return Byte1.GetBoolValue(1); }
        }

        public bool SqsIdle
        {
            get { return Byte1.GetBoolValue(2); }
        }

        public bool SosIdle
        {
            get { return Byte1.GetBoolValue(3); }
        }

        public bool SsrIdle
        {
            get { return Byte1.GetBoolValue(4); }
        }

        public bool SlsIdle
        {
            get { return Byte1.GetBoolValue(5); }
        }

        public bool SdiPlusIdle
        {
            get { return Byte1.GetBoolValue(6); }
        }

        public bool SdiMinusIdle
        {
            get { return Byte1.GetBoolValue(7); }
        }

        /// <summary>
        /// Only bits 0 and 1 of the second byte are mapped; its other bits are not exposed.
        /// </summary>
        public bool SmsIdle
        {
            get { return Byte2.GetBoolValue(0); }
        }

        public bool SarIdle
        {
            get { return Byte2.GetBoolValue(1); }
        }
    }

    internal class IdleStatePart : StatusBase
    {
        internal IdleStatePart(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// Exposes StatusBase's GetBool to IdleState; number is the bit index within this part's
        /// byte.
        /// </summary>
        internal bool GetBoolValue(int number)
        {
            return GetBool(number);
        }
    }
}

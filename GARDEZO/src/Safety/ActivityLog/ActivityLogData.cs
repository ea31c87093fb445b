/*
 * Gives a typed view over a 32-byte activity-log record. It accepts the bytes only when the length
 * is exactly 32 and a CRC-16 check passes, and keeps that result for IsValid. Ten one-byte status
 * views and a two-byte idle-state view are built over the shared buffer ar at fixed positions from
 * Offset, whether or not the bytes were accepted.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Safety.ActivityLog;
using GARDEZO.Core.Safety.Monitoring;
using GARDEZO.Safety.Monitoring;

namespace GARDEZO.Safety.ActivityLog {
    public abstract class ActivityLogData : DataPointerBase {
        /// <summary>
        /// Set only in the constructor. It stays false when data is null, is not 32 bytes long, or
        /// fails the CRC check.
        /// </summary>
        private readonly bool _isValid;

        /// <summary>
        /// Record layout: status bytes 10–19, idle state 20–21, single bytes at 22 and 23, a 4-byte
        /// error code at 24–27 and the CRC at 30–31. Bytes 0–9 and 28–29 have no constant here, and
        /// derived classes reach the later fields through these protected values.
        /// </summary>
        protected const int SfStatusOffset = 10;
        protected const int SfStatusSize = 10;
        protected const int IdleStateOffset = 20;
        protected const int IdleStateSize = 2;
        protected const int DomStateOffset = 22;
        protected const int ExtraInfoOffset = 23;
        protected const int ExtraInfoSize = 1;
        protected const int DomStateSize = 1;
        protected const int ErrorCodeOffset = 24;
        protected const int ErrorCodeSize = 4;
        protected const int Crc16Offset = 30;
        protected const int Crc16Size = 2;
        protected const int DataSize = 32;

        protected ActivityLogData(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset,
            isLittleEndian) {
            // A wrong length or failed CRC skips the copy and leaves _isValid false, but the views
            // below are still created.
            if (data != null && data.Length == DataSize) {
                if (Crc16.CheckCrC(data)) {
                    // Copies to index 0 of ar, while the views add Offset to their positions.
                    System.Buffer.BlockCopy(data, 0, ar, 0, DataSize);
                    _isValid = true;
                }
            }

            // Ten single-byte status views at offsets 10 to 19 from Offset.
            SfStatus1 = new SfStatus1(ar, Offset + SfStatusOffset, isLittleEndian);
            SfStatus2 = new SfStatus2(ar, Offset + SfStatusOffset + 1, isLittleEndian);
            SfStatus3 = new SfStatus3(ar, Offset + SfStatusOffset + 2, isLittleEndian);
            SfStatus4 = new SfStatus4(ar, Offset + SfStatusOffset + 3, isLittleEndian);
            SfStatus5 = new SfStatus5(ar, Offset + SfStatusOffset + 4, isLittleEndian);
            SfStatus6 = new SfStatus6(ar, Offset + SfStatusOffset + 5, isLittleEndian);
            SfStatus7 = new SfStatus7(ar, Offset + SfStatusOffset + 6, isLittleEndian);
            SfStatus8 = new SfStatus8(ar, Offset + SfStatusOffset + 7, isLittleEndian);
            SfStatus9 = new SfStatus9(ar, Offset + SfStatusOffset + 8, isLittleEndian);
            SfStatus10 = new SfStatus10(ar, Offset + SfStatusOffset + 9, isLittleEndian);

            // Spans bytes 20–21, matching IdleStateSize.
            IdleState = new IdleState(ar, Offset + IdleStateOffset, isLittleEndian);
        }

        public ISfStatus1 SfStatus1 { get; private set; }
        public ISfStatus2 SfStatus2 { get; private set; }
        public ISfStatus3 SfStatus3 { get; private set; }
        public ISfStatus4 SfStatus4 { get; private set; }
        public ISfStatus5 SfStatus5 { get; private set; }
        public ISfStatus6 SfStatus6 { get; private set; }
        public ISfStatus7 SfStatus7 { get; private set; }
        public ISfStatus8 SfStatus8 { get; private set; }
        public ISfStatus9 SfStatus9 { get; private set; }
        public ISfStatus10 SfStatus10 { get; private set; }

        public IIdleState IdleState { get; private set; }

        /// <summary>
        /// Virtual, so derived records can change the test. The base returns only the constructor's
        /// length-and-CRC result.
        /// </summary>
        public virtual bool IsValid() {
            return _isValid;
        }

        internal byte[] DataForTest => ar;
    }
}

/*
 * Reads one activity-log record from a byte buffer, with all positions relative to Offset. The
 * record number is at 0, a 6-byte timestamp at 4, the DomState byte at 22, extra info at 23 and
 * the error entry from 24.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.ActivityLog;
using GARDEZO.Core.Safety.Error;
using System;

namespace GARDEZO.Safety.ActivityLog
{
    public class ActivityLogItem : ActivityLogData, IActivityLogItem
    {
        internal const int RecordNumberOffset = 0;
        internal const int RecordNumberSize = sizeof(uint);

        internal const int TimeStampOffset = RecordNumberOffset + RecordNumberSize;
        internal const int TimeStampSize = 6;

        public ActivityLogItem(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
            // The error is parsed from byte 24 of this record with the same byte order flag.
            ErrorCode = new Error(data, Offset + 24, isLittleEndian);
        }

        public uint RecordNumber
        {
            get { return CustomBitConverter.ToUInt32(ar, Offset, IsLittleEndian); }
        }

        public TimeSpan TimeStamp
        {
            get { return new TimeSpan(TimeStampAsLong*TimeSpan.TicksPerMillisecond); }
        }

        private long TimeStampAsLong
        {
            // Reads 8 bytes at TimeStampOffset and keeps the upper 48 bits; a result of 1000
            // becomes 1000 ms, a one-second TimeSpan.
            get { return (CustomBitConverter.ToInt64(ar, Offset + TimeStampOffset, IsLittleEndian) >> 16) & 0xFFFFFFFFFFFF; }
        }

        public Byte DomState
        {
            get { return Convert.ToByte(CustomBitConverter.ToByte(ar, Offset + 22, IsLittleEndian)); }
        }

        public bool PowerCycle
        {
            // True only when all bits of 0xEE are set: 0xEF qualifies, 0xEC does not.
            get { return (ExtraInfo & 0xEE) == 0xEE; }
        }

        private byte ExtraInfo
        {
            get { return Convert.ToByte(CustomBitConverter.ToByte(ar, Offset + 23, IsLittleEndian)); }
        }

        public override bool IsValid()
        {
            // A record whose timestamp is zero is rejected even if the base checks pass.
            return base.IsValid() && TimeStamp > TimeSpan.Zero;
        }

        public IError ErrorCode { get; private set; }
    }
}

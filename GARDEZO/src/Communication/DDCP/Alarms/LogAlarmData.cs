/*
 * Exposes a DDCP alarm log as four arrays of 50 AlarmSnapshot views over one buffer. The arrays
 * sit back to back in this order: most recent long, most recent short, second most recent long,
 * second most recent short. The snapshot size depends on the DDCP version, so every array start is
 * a multiple of it.
 */
namespace GARDEZO.Communication.DDCP.Alarms
{
    using System;
    using Core.Transport.DDCP.Alarms;
    using Common.Utils.Base;

    public class LogAlarmData : DataPointerBase, ILogAlarmData
    {
        #region Constructor

        private readonly Version _verOne = new Version(1, 0);
        private readonly Version _ddcpVersion;
        internal bool IsVerBelowOne => _ddcpVersion < _verOne;
        /// <summary>
        /// 10 bytes below version 1.0 and 12 bytes from 1.0 up, so the log spans 200 × 10 = 2000 or
        /// 200 × 12 = 2400 bytes from Offset.
        /// </summary>
        private int SnapshotSize => IsVerBelowOne ? 10 : 0xC;

        internal LogAlarmData(Version ddcpVersion, byte[] data = null, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
            // Must be set before the loops, because SnapshotSize reads it; e.g. at version 1.0
            // MostRecentAlarmShort[3] starts at Offset + 50×12 + 3×12 = Offset + 636.
            _ddcpVersion = ddcpVersion;

            MostRecentAlarmLong = new IAlarmSnapshot[50];
            for (int i = 0; i < 50; i++)
                MostRecentAlarmLong[i] = new AlarmSnapshot(this, data, Offset + i * SnapshotSize, IsLittleEndian);

            MostRecentAlarmShort = new IAlarmSnapshot[50];
            for (int i = 0; i < 50; i++)
                MostRecentAlarmShort[i] = new AlarmSnapshot(this, data, Offset + 50 * SnapshotSize + i * SnapshotSize, IsLittleEndian);

            SecondMostRecentAlarmLong = new IAlarmSnapshot[50];
            for (int i = 0; i < 50; i++)
                SecondMostRecentAlarmLong[i] = new AlarmSnapshot(this, data, Offset + 100 * SnapshotSize + i * SnapshotSize, IsLittleEndian);

            SecondMostRecentAlarmShort = new IAlarmSnapshot[50];
            for (int i = 0; i < 50; i++)
                SecondMostRecentAlarmShort[i] = new AlarmSnapshot(this, data, Offset + 150 * SnapshotSize + i * SnapshotSize, IsLittleEndian);
        }

        #endregion

        public IAlarmSnapshot[] MostRecentAlarmLong { get; private set; }
        public IAlarmSnapshot[] MostRecentAlarmShort { get; private set; }
        public IAlarmSnapshot[] SecondMostRecentAlarmLong { get; private set; }
        public IAlarmSnapshot[] SecondMostRecentAlarmShort { get; private set; }
    }
}

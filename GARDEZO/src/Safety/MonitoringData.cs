/*
 * Splits a 20-byte monitoring record into typed views: ten one-byte safety function statuses, two
 * 32-bit speeds, a ProfiSafe validity flag and a ProfiSafe status. Without a buffer, a new zeroed
 * 20-byte buffer is used at offset 0.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Safety.Monitoring;
using GARDEZO.Safety.Monitoring;

namespace GARDEZO.Safety
{
    public class MonitoringData : DataPointerBase, IMonitoringData
    {
        /// <summary>
        /// 20 bytes: status bytes at 0 to 9, encoder speed at 10, estimated speed at 14, the
        /// ProfiSafe valid flag at 18 and the ProfiSafe status at 19.
        /// </summary>
        private const int Size = 1 * sizeof(byte) + 9 * sizeof(byte) + 2 * sizeof(int) + 2 * sizeof(byte);

        internal MonitoringData(byte[] data=null, int offset=0, bool isLittleEndian=false) : base(data??new byte[Size], data==null? 0: offset, isLittleEndian)
        {
            SfStatus1 = new SfStatus1(ar, Offset, isLittleEndian);
            SfStatus2 = new SfStatus2(ar, Offset + 1, isLittleEndian);
            SfStatus3 = new SfStatus3(ar, Offset + 2, isLittleEndian);
            SfStatus4 = new SfStatus4(ar, Offset + 3, isLittleEndian);
            SfStatus5 = new SfStatus5(ar, Offset + 4, isLittleEndian);
            SfStatus6 = new SfStatus6(ar, Offset + 5, isLittleEndian);
            SfStatus7 = new SfStatus7(ar, Offset + 6, isLittleEndian);
            SfStatus8 = new SfStatus8(ar, Offset + 7, isLittleEndian);
            SfStatus9 = new SfStatus9(ar, Offset + 8, isLittleEndian);
            SfStatus10 = new SfStatus10(ar, Offset + 9, isLittleEndian);
            // Lands at offset 19, just past the valid flag, and is always read as little-endian,
            // whatever endianness the constructor was given.
            ProfiSafeStatus = new ProfiSafeStatus(ar, Offset + (1 * sizeof(byte)) + 9 + (2 * sizeof(int)) + 1, true);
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

        public int SfEncoderSpeed
        {
            get => CustomBitConverter.ToInt32(ar, Offset + 1 * sizeof(byte) + 9, IsLittleEndian);
            private set => CustomBitConverter.SetBytes(ar, Offset + 1 * sizeof(byte) + 9, value, IsLittleEndian);
        }

        public int SfEstimatedSpeed
        {
            get => CustomBitConverter.ToInt32(ar, Offset + 1 * sizeof(byte) + 9 + sizeof(int), IsLittleEndian);
            private set => CustomBitConverter.SetBytes(ar, Offset + 1 * sizeof(byte) + 9 + sizeof(int), value, IsLittleEndian);
        }

        private const int ProfiSafeStatusValidOffset = 1 * sizeof(byte) + 9 + (2 * sizeof(int));
        
        /// <summary>
        /// Only a byte value of exactly 1 counts as valid; any other value reads as false.
        /// </summary>
        public bool ProfiSafeStatusValid => ar[Offset + ProfiSafeStatusValidOffset] == 1;

        public IProfiSafeStatus ProfiSafeStatus { get; private set; }
    }
}

/*
 * Edits a 32-byte activity-log mask made of three logging switches, each held in a single bit, and
 * a CRC-16 kept in bytes 30 and 31. Each switch setter recomputes the checksum, so after any
 * switch change Values returns bits and CRC that agree.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.ActivityLog;

namespace GARDEZO.Safety.ActivityLog
{
    public class ActivityLogMask : ActivityLogData, IActivityLogMask
    {
        /// <summary>
        /// Without data a zeroed 32-byte buffer is used, so all switches start off.
        /// </summary>
        public ActivityLogMask(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data == null ? new byte[32] : data, offset, isLittleEndian)
        {
        }

        public bool DomStateLogging
        {
            get { return (ar[0+22] & 0x01) != 0; }
            set
            {
                if (value)
                {
                    ar[0 + 22] |= 0x01; //Set bit
                }
                else
                {
                    // 0xfe clears only bit 0; for example, 0x03 becomes 0x02.
                    ar[0 + 22] &= 0xfe; //Clear bit
                }
                UpdateCrc16(); //Update CRC
            }
        }

        public bool ErrorLogging
        {
            get { return (ar[0+24] & 0x01) != 0; }
            set
            {
                if (value)
                {
                    ar[0 + 24] |= 0x01; //Set bit
                }
                else
                {
                    ar[0 + 24] &= 0xfe; //Clear bit
                }
                UpdateCrc16(); //Update CRC
            }
        }

        public bool WarningLogging
        {
            get { return (ar[0+24] & 0x02) != 0; }
            set
            {
                if (value)
                {
                    ar[0+24] |= 0x02; //Set bit
                }
                else
                {
                    // 0xfd clears only bit 1 and keeps the error bit: 0x03 becomes 0x01.
                    ar[0+24] &= 0xfd; //Clear bit
                }
                UpdateCrc16(); //Update CRC
            }
        }

        public ushort Crc16
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 30, IsLittleEndian); }
            private set { CustomBitConverter.SetBytes(ar, Offset + 30, value, IsLittleEndian); }
        }

        public void UpdateCrc16()
        {
            // The 30 passed here matches the position of the checksum field, which starts at byte
            // 30.
            Crc16 = Safety.Crc16.Calculate(ar, 30);
        }

        public byte[] Values
        {
            get { return CustomBitConverter.ToByteArray(ar, 0, 32); }
        }
    }
}

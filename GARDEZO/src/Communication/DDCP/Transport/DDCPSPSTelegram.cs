/*
 * Telegram variant whose first byte packs three fields: a 5-bit request id in bits 0 to 4, a 2-bit
 * address in bits 5 and 6, and a direction flag in bit 7. New telegrams take ids from a shared
 * counter that cycles within 0 to 31.
 */
using System;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Crc;

namespace GARDEZO.Communication.DDCP.Transport
{
    public class DDCPSPSTelegram : DDCPTelegramBase, IDDCPSPSTelegram
    {
        internal static byte _requestIdCounter = 1;

        internal byte RequestIdCounter
        {
            get { return _requestIdCounter; }

            set
            {
                // Example: at 31 a new telegram gets id 31 and the increment stores 32, which
                // wraps to 0.
                _requestIdCounter = value > 31 ? (byte) 0 : value;
            }
        }

        internal DDCPSPSTelegram(byte[] asBinary = null, int offset = 0, int messageDataSize = 0, bool isLittleEndian = true) 
            : base(asBinary, offset, messageDataSize, isLittleEndian)
        {
            if (asBinary == null)
            {
                RequestId = RequestIdCounter++;
            }
        }

        public byte RequestId
        {
            get { return (byte) (RequestIdField & 0X1F); }
            // Only the low five bits are written and the other bits are kept, so 33 becomes id 1.
            set { RequestIdField = (byte)((RequestIdField & 0XE0) + (value & 0X1F)); }
        }

        public bool ToDrive
        {
            get { return Convert.ToBoolean((RequestIdField & 0X80) >> 7); }
            set { RequestIdField = (byte)((RequestIdField & 0X7F) + (Convert.ToByte(value) << 7)); }
        }

        public byte Address
        {
            get { return (byte)((RequestIdField & 0X60) >> 5); }
            set { RequestIdField = (byte) ((RequestIdField & 0X9F) + ((value & 0X03) << 5)); }
        }
    }
}

/*
 * Standard DDCP telegram whose whole first byte is the request id. Telegrams built without a
 * buffer take the next value of a shared static counter, while parsed ones keep the id found in
 * their bytes.
 */
using GARDEZO.Core.Transport.DDCP;

namespace GARDEZO.Communication.DDCP.Transport
{
    public class DDCPTelegram : DDCPTelegramBase, IDDCPTelegram
    {
        internal static byte RequestIdCounter = 1;

        internal DDCPTelegram(byte[] asBinary = null, int offset = 0, int messageDataSize = 0, bool isLittleEndian = true) 
            : base(asBinary, offset, messageDataSize, isLittleEndian)
        {
            if (asBinary == null)
            {
                RequestId = RequestIdCounter++;
            }
        }

        //
        // Summary:
        //     Gets/sets RequestID of the telegram
        public byte RequestId
        {
            get { return RequestIdField; }
            set { RequestIdField = value; }
        }
    }
}

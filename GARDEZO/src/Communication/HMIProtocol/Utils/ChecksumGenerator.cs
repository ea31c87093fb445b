namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// The HMI block checksum, the same 8-bit checksum as the identification structure's: add the
    /// bytes, keep the low 8 bits and xor with 0xFF. A sum of 0x1234 keeps 0x34, which gives 0xCB.
    /// </summary>
    public static class ChecksumGenerator
    {
        /// <summary>
        /// Checksum of an unstuffed payload, the bytes between DLE STX and DLE ETX/ETB.
        /// </summary>
        public static byte CalculateChecksum(byte[] data)
        {
            return CalculateChecksum(data, 0, data.Length);
        }

        /// <summary>
        /// Checks an unstuffed frame, DLE STX payload DLE ETX/ETB checksum: like the identification
        /// checksum it skips the first two bytes, and it stops before the terminator pair.
        /// </summary>
        public static bool TestChecksum(byte[] frame)
        {
            // DLE STX, at least one payload byte, DLE, terminator and the checksum.
            if (frame == null || frame.Length < 6)
            {
                return false;
            }
            return CalculateChecksum(frame, 2, frame.Length - 5) == frame[frame.Length - 1];
        }

        private static byte CalculateChecksum(byte[] data, int offset, int count)
        {
            var sum = 0;
            for (var i = offset; i < offset + count; i++)
            {
                sum += data[i];
            }
            return (byte)((sum & 0xFF) ^ 0xFF);
        }
    }
}

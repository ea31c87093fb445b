namespace GARDEZO.Safety
{
    /// <summary>
    /// The 16-bit CRC of the activity-log records, built like Crc32: an MSB-first table CRC with no
    /// final XOR, starting at all ones. Polynomial 0x1021 (CRC-16/CCITT), as nothing in the tree fixes
    /// another.
    /// </summary>
    internal static class Crc16
    {
        private const ushort Polynomial = 0x1021;
        private const ushort StartValue = 0xFFFF;

        private static readonly ushort[] CrcTable = CreateTable();

        /// <summary>
        /// CRC over the first length bytes of data. The length must not exceed data.Length.
        /// </summary>
        public static ushort Calculate(byte[] data, int length)
        {
            var crc = StartValue;
            for (var i = 0; i < length; ++i)
            {
                crc = (ushort)(CrcTable[(byte)((crc >> 8) ^ data[i])] ^ (crc << 8));
            }
            return crc;
        }

        /// <summary>
        /// True when the last two bytes hold, most significant byte first, the CRC of the bytes
        /// before them, as the records store it.
        /// </summary>
        public static bool CheckCrC(byte[] data)
        {
            if (data == null || data.Length < 2)
            {
                return false;
            }
            var stored = (ushort)((data[data.Length - 2] << 8) | data[data.Length - 1]);
            return Calculate(data, data.Length - 2) == stored;
        }

        /// <summary>
        /// Entry i is the CRC register after shifting byte i, placed in the top 8 bits, through 8
        /// polynomial steps.
        /// </summary>
        private static ushort[] CreateTable()
        {
            var table = new ushort[256];
            for (var i = 0; i < 256; ++i)
            {
                var crc = (ushort)(i << 8);
                for (var bit = 0; bit < 8; ++bit)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ Polynomial) : (ushort)(crc << 1);
                }
                table[i] = crc;
            }
            return table;
        }
    }
}

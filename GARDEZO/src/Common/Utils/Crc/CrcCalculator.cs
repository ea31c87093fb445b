namespace GARDEZO.Common.Utils.Crc
{
    /// <summary>
    /// The one 8-bit CRC of DDCP telegrams, DDCP file transfers and FC telegrams: both sides of every
    /// check call Calculate, so sender and receiver agree by construction.
    /// </summary>
    public static class CrcCalculator
    {
        /// <summary>
        /// Nothing in the tree fixes the polynomial; this is the plain CRC-8 (x^8 + x^2 + x + 1), MSB
        /// first, start value 0 and no final XOR.
        /// </summary>
        private const byte Polynomial = 0x07;

        private static readonly byte[] CrcTable = CreateTable();

        /// <summary>
        /// CRC over every byte of data; an empty array gives 0.
        /// </summary>
        public static byte Calculate(byte[] data)
        {
            byte crc = 0;
            foreach (var value in data)
            {
                crc = CrcTable[crc ^ value];
            }
            return crc;
        }

        /// <summary>
        /// Entry i is the register after shifting byte i through 8 polynomial steps.
        /// </summary>
        private static byte[] CreateTable()
        {
            var table = new byte[256];
            for (var i = 0; i < 256; ++i)
            {
                var crc = (byte)i;
                for (var bit = 0; bit < 8; ++bit)
                {
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ Polynomial) : (byte)(crc << 1);
                }
                table[i] = crc;
            }
            return table;
        }
    }
}

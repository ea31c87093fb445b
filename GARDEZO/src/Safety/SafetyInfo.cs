/*
 * Wraps the safety info bytes read from the board as three flags at indexes 0 to 2; with no data
 * it uses a one-byte zeroed buffer.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;

namespace GARDEZO.Safety
{
    public class SafetyInfo : Monitoring.StatusBase, ISafetyInfo
    {
        internal SafetyInfo(byte[] data = null, int offset = 0, bool isLittleEndian = false) 
            : base(data ?? new byte[1], data == null ? 0 : offset, isLittleEndian)
        {
        }

        public bool OPTAF => GetBool(0);

        public bool VSE => GetBool(1);

        public bool Fieldbus => GetBool(2);

        public byte[] Data => this.ar;
    }
}

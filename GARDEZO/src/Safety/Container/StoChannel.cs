/*
 * Specialises OutputChannel only by a different default byte.
 */
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class StoChannel : OutputChannel
    {
        internal new const int Size = 1;

        public StoChannel(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data ?? new byte[Size], initDefaults,data==null?0:offset, isLittleEndian)
        {
            if (initDefaults)
            {
                // Runs after the base constructor has already written 0, so 0x03 is the final
                // value: Enabled true, Mode 1, and test pulses used.
                Value = 0x03;
            }
        }
    }
    
}

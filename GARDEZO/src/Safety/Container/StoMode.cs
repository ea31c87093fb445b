/*
 * Builds a two-byte mode record whose A and B are StoChannel views over the bytes at Offset and
 * Offset + 1.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;

namespace GARDEZO.Safety.Container
{
    public class StoMode : DoutMode
    {
        internal new const int Size = 2;

        public StoMode(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data ?? new byte[Size], initDefaults, data==null?0:offset, isLittleEndian)
        {
            // These are assigned after the DoutMode constructor finishes, so these StoChannel
            // objects are what A and B hold afterwards.
            A = new StoChannel(ar,initDefaults, Offset, isLittleEndian);
            B = new StoChannel(ar, initDefaults, Offset + 1, isLittleEndian);
        }
    }
}

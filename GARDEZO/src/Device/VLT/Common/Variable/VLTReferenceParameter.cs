/*
 * Builds a reference parameter from a parameter id, index and active setup by wrapping them in a
 * DeviceReference, passing data type and format through.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils;

namespace GARDEZO.Device.VLT.Common.Variable
{
    public class VLTReferenceParameter : ReferenceParameter
    {
        public VLTReferenceParameter(ushort id, byte index, ushort dataType, string format, byte activeSetup = 0)
            : base(new DeviceReference(id, index, activeSetup), dataType, format)
        {

        }
    }
}

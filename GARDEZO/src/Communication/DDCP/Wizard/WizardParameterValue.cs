/*
 * Reads a wizard parameter result from a byte array at Offset: an error code byte followed by a
 * 32-bit value.
 */
using GARDEZO.Core.Transport.DDCP.Wizard;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Info;

namespace GARDEZO.Communication.DDCP.Wizard
{
    public class WizardParameterValue : DataPointerBase, IWizardParameterValue
    {
        internal WizardParameterValue(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {
        }

        public ParameterError ErrorCode
        {
            get { return (ParameterError)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        public int? Value
        {
            get
            {
                // When the array ends right after the error code byte, no value is present and
                // null is returned.
                if (ar.Length <= Offset + 1)
                {
                    return null;
                }
                return CustomBitConverter.ToInt32(ar, Offset + 1, IsLittleEndian);
            }
        }
    }
}

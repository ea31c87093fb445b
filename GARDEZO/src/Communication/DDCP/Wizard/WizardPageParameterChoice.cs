using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of IWizardPageParameterChoice.
    /// </summary>
    public class WizardPageParameterChoice : DataPointerBase, IWizardPageParameterChoice
    {
        /// <summary>
        /// Create a new instance of the WizardPageParameterChoice.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the parameter choice.</param>
        /// <param name="offset">Position in the byte array where the parameter choice begins.</param>
        /// <param name="isLittleEndian">Endianness of the byte array.</param>
        internal WizardPageParameterChoice(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// One possible value for the parent choicelist. May be repeated in choicelist.
        /// </summary>
        public int Value => CustomBitConverter.ToInt32(ar, Offset, IsLittleEndian);
        /// <summary>
        /// TextId representing the value.
        /// </summary>
        public ushort TextId => CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian);
    }
}

/*
 * Parameter request block whose command code is the AK nibble. ReadText and SetText switch it to
 * text mode by pairing AK 0x0F with IND high byte 4 or 5.
 */
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Model
{
    public class ParameterCommandBlock : ParameterBlock, IParameterCommandBlock
    {
        public ParameterCommandBlock(int dataLength = 12) : base(dataLength)
        {
        }

        public ParameterCommandBlock(byte[] data, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public ParameterCommand Command
        {
            get => (ParameterCommand)AK;
            set => AK = (byte)value;
        }

        public bool ReadText
        {
            get => AK == 0x0F && INDHigh == 0x04;

            // Setting either flag false zeroes AK and the IND high byte, and setting it true
            // overwrites AK. So whichever of Command, ReadText or SetText is assigned last decides
            // AK.
            set
            {
                if (value)
                {
                    AK = 0x0F;
                    INDHigh = 0x04;
                }
                else
                {
                    AK = 0x00;
                    INDHigh = 0x00;
                }
            }
        }

        public bool SetText
        {
            get => AK == 0x0F && INDHigh == 0x05;

            set
            {
                if (value)
                {
                    AK = 0x0F;
                    INDHigh = 0x05;
                }
                else
                {
                    AK = 0x00;
                    INDHigh = 0x00;
                }
            }
        }
    }
}

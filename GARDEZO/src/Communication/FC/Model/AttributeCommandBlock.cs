/*
 * Builds a parameter command block that asks for one attribute of a parameter. It puts AK 4 in the
 * PKE top nibble and the attribute code in the IND low byte, and clears the IND high byte.
 */
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Model
{
    public class AttributeCommandBlock : ParameterBlock, IParameterCommandBlock
    {
        public AttributeCommandBlock(ushort paramenterNumber, ParameterAttribute attributeToRead, int dataLength = 12) : base(dataLength)
        {
            AK = 4;
            ParameterIndex = (byte)attributeToRead;
            ParameterNumber = paramenterNumber;
            INDHigh = 0;
        }

    }
}

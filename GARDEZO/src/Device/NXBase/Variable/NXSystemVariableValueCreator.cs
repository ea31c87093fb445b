/*
 * Picks the value object for a system parameter by its index: one index gets a dot-delimited array
 * value, two get a plain value forced to a fixed data type, and every other index gets a plain
 * value of the caller's data type.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable
{
    internal static class NXSystemVariableValueCreator
    {
        private const short ArraySystemParameterIndex = 3;
        private const short FirstDoubleWordSystemParameterIndex = 6;
        private const short SecondDoubleWordSystemParameterIndex = 25;
        private const ushort SystemParameterDataType = 17;

        public static IVariableValue CreateVariableValue(ushort dataType, bool isLittleEndian, short index, byte[] data = null, int offset = 0, int size = 0, string formatter = null)
        {
            switch (index)
            {
                case ArraySystemParameterIndex:
                    // For the array index, the caller's data type, offset and size are ignored. A
                    // null buffer becomes 5 zero bytes, and a buffer shorter than 5 bytes is
                    // replaced by a new 5-byte buffer that takes the original bytes at its start.
                    if (data == null)
                    {
                        data = new byte[5];
                    }
                    else if (data.Length < 5)
                    {
                        byte[] dataCopy = new byte[5];
                        CustomBitConverter.SetBytes(dataCopy, 0, data, 0, data.Length);
                        data = dataCopy;
                    }
                    return new NXArrayVariableValue(SystemParameterDataType, isLittleEndian, data, ".", formatter);
                case FirstDoubleWordSystemParameterIndex:
                case SecondDoubleWordSystemParameterIndex:
                    return new NXVariableValue(SystemParameterDataType, isLittleEndian, data, offset,
                        size, formatter);
                default:
                    return new NXVariableValue(dataType, isLittleEndian, data, offset,
                        size, formatter);
            }
        }
    }
}

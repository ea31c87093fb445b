/*
 * Reads a board state from the lowest two bits of the byte at Offset, masking off the other six,
 * so only four values can come out.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;

namespace GARDEZO.Safety
{
    /// <summary>
    /// Represents the state of the FSU board. 
    /// </summary>
    public class BoardState : DataPointerBase, IBoardState
    {
        internal BoardState(byte[] data, int offset=0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public BoadState State => (BoadState) (CustomBitConverter.ToByte(ar, Offset, IsLittleEndian) & 0x03);
    }
}

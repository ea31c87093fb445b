/*
 * Reads a four-byte choice record at Offset: a 16-bit Number followed by a 16-bit TextId at
 * Offset+2, both decoded with the byte order given to the constructor.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
     public class Choice : DataPointerBase, IChoice {
        internal Choice(byte[] data, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        public ushort Number => CustomBitConverter.ToUInt16(ar, this.Offset, IsLittleEndian);

        public ushort TextId => CustomBitConverter.ToUInt16(ar, this.Offset+2, IsLittleEndian);
    }
}

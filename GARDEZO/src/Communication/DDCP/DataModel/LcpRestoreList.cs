/*
 * Reads a list of parameter numbers: a 16-bit count at Offset followed by that many 16-bit
 * numbers, so the record spans 2 + 2 × count bytes.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
    public class LcpRestoreList : DataPointerBase, ILcpRestoreList {
        internal int Size => 2 + 2 * NumberOfParameters;

        internal LcpRestoreList(byte[] data = null, int offset = 0, bool isLittleEndian = false) 
            : base(data, offset, isLittleEndian) {
            // Filled once here, unlike NumberOfParameters, which re-reads on each access. Example:
            // a count of 3 reads entries at Offset+2, +4 and +6.
            ParameterNumbers = new ushort[NumberOfParameters];
            for (int i = 0; i < this.NumberOfParameters; i++) {
                ParameterNumbers[i] = CustomBitConverter.ToUInt16(ar, Offset + 2 + i * 2, isLittleEndian);
            }
        }

        public ushort NumberOfParameters => CustomBitConverter.ToUInt16(ar, this.Offset, IsLittleEndian);

        public ushort[] ParameterNumbers { get; private set; }
    }
}

/*
 * Gives a read-only view of a vector definition record in a byte buffer. It holds three single
 * bytes from Offset, then ten 16-bit signed fields packed back to back, which are decoded with the
 * object's byte order. Nothing is cached, so each property reads the buffer again.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Parameter;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
    /// <summary>
    /// Being internal, it is created only inside this assembly, as NXInitObject does from reply
    /// data at offset 4.
    /// </summary>
    internal class NXVectorDefinition : DataPointerBase, IVectorDefinition
    {
	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="data">Data.</param>
	    /// <param name="offset">Offset.</param>
	    /// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
	    public NXVectorDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
	    {
	    }

        public byte ID => ar[Offset];

        public byte Type => ar[Offset + 1];

        public byte ItemLength => ar[Offset + 2];

        /// <summary>
        /// The 16-bit fields follow the three single bytes with no padding, so they start at the
        /// odd offset Offset + 3.
        /// </summary>
        public short VariableMaxNum => CustomBitConverter.ToInt16(ar, Offset + 3, IsLittleEndian);

        public short VariableNum => CustomBitConverter.ToInt16(ar, Offset + 5, IsLittleEndian);

        public short FirstIndex => CustomBitConverter.ToInt16(ar, Offset + 7, IsLittleEndian);

        public short FirstFreeIndex => CustomBitConverter.ToInt16(ar, Offset + 9, IsLittleEndian);

        public short LastIndex => CustomBitConverter.ToInt16(ar, Offset + 11, IsLittleEndian);

        public short VectorLength => CustomBitConverter.ToInt16(ar, Offset + 13, IsLittleEndian);

        public short VectorSize => CustomBitConverter.ToInt16(ar, Offset + 15, IsLittleEndian);

        public short FirstOffset => CustomBitConverter.ToInt16(ar, Offset + 17, IsLittleEndian);

        public short FirstFreeOffset => CustomBitConverter.ToInt16(ar, Offset + 19, IsLittleEndian);

        /// <summary>
        /// This is the last field, so the record spans 23 bytes from Offset.
        /// </summary>
        public short LastOffset => CustomBitConverter.ToInt16(ar, Offset + 21, IsLittleEndian);
    }
}

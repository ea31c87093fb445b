using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of variable.
	/// </summary>
	public class NXVarDefinition : DataPointerBase, IVarDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
		public NXVarDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
		{
		}

		/// <summary>
		/// Gets variable index.
		/// </summary>
		public ushort Index => CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);

		/// <summary>
		/// Gets index of name string.
		/// </summary>
		public ushort NameString => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);

		/// <summary>
		/// Gets unit of variable.
		/// </summary>
		public IVariableUnitDefinition Unit => new NXVariableUnitDefinition(ar, Offset + 4, IsLittleEndian);

        /// <summary>
        /// Gets type of format.
        /// </summary>
        public ushort FormatType => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);

		/// <summary>
		/// Get or set format.
		/// </summary>
		public ushort Format
		{
			// Format sits after index, name string, a six-byte unit block and the format type
			// word.
			get => CustomBitConverter.ToUInt16(ar, Offset + 12, IsLittleEndian);
			// Writes straight into the shared buffer, so every view over the same array sees the
			// change.
			set => CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian);
		}

        /// <summary>
        /// Gets data type.
        /// </summary>
        public ushort DataType => CustomBitConverter.ToUInt16(ar, Offset + 14, IsLittleEndian);

		/// <summary>
		/// Gets conversion group.
		/// </summary>
		public ushort Conversion => CustomBitConverter.ToUInt16(ar, Offset + 16, IsLittleEndian);

		/// <summary>
		/// Gets type of minimum and maximum.
		/// </summary>
		public ushort MinMaxType => CustomBitConverter.ToUInt16(ar, Offset + 18, IsLittleEndian);

		/// <summary>
		/// Gets minimum.
		/// </summary>
		public int Minimum => CustomBitConverter.ToInt32(ar, Offset + 20, IsLittleEndian);

		/// <summary>
		/// Gets maximum.
		/// </summary>
		public int Maximum => CustomBitConverter.ToInt32(ar, Offset + 24, IsLittleEndian);

		/// <summary>
		/// Gets display lock.
		/// </summary>
		public ushort VisibleLock => CustomBitConverter.ToUInt16(ar, Offset + 28, IsLittleEndian);
	}
}

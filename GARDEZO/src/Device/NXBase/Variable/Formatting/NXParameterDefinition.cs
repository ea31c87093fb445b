using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Parameter;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of parameter.
	/// </summary>
	public class NXParameterDefinition : NXVariableDefinition, IParameterDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
		public NXParameterDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data, offset, isLittleEndian)
		{
		}

		/// <summary>
		/// Gets current value of parameter.
		/// </summary>
		public IVariableValue Value => new NXVariableValue(VarDefinition.DataType, IsLittleEndian, ar, Offset + 32 + 10);

		/// <summary>
		/// Gets class type.
		/// </summary>
		public ushort Class => CustomBitConverter.ToUInt16(ar, Offset + 38, IsLittleEndian);

		/// <summary>
		/// Gets parameter value index.
		/// </summary>
		public ushort ParameterValueIndex => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);

		/// <summary>
		/// Gets name string index.
		/// </summary>
		public ushort NameStringIndex => CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian);

		/// <summary>
		/// Gets unit string index.
		/// </summary>
		public ushort UnitStringIndex => CustomBitConverter.ToUInt16(ar, Offset + 6, IsLittleEndian);

		/// <summary>
		/// Gets conversion for unit.
		/// </summary>
		public ushort ConversionForUnit => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);

		/// <summary>
		/// Gets conversion index.
		/// </summary>
		public ushort ConversionIndex => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);

		/// <summary>
		/// Gets type of format.
		/// </summary>
		public ushort FormatType => CustomBitConverter.ToUInt16(ar, Offset + 12, IsLittleEndian);

		/// <summary>
		/// Gets format.
		/// </summary>
		public ushort Format => CustomBitConverter.ToUInt16(ar, Offset + 14, IsLittleEndian);

		/// <summary>
		/// Gets data type.
		/// </summary>
		public ushort DataType => CustomBitConverter.ToUInt16(ar, Offset + 16, IsLittleEndian);

		/// <summary>
		/// Gets conversion group.
		/// </summary>
		public ushort Conversion => CustomBitConverter.ToUInt16(ar, Offset + 18, IsLittleEndian);

		/// <summary>
		/// Gets type of minimum and maximum.
		/// </summary>
		public ushort MinMaxType => CustomBitConverter.ToUInt16(ar, Offset + 20, IsLittleEndian);

		/// <summary>
		/// Gets minimum.
		/// </summary>
		public int Minimum => CustomBitConverter.ToInt32(ar, Offset + 22, IsLittleEndian);

		/// <summary>
		/// Gets maximum.
		/// </summary>
		public int Maximum => CustomBitConverter.ToInt32(ar, Offset + 26, IsLittleEndian);

		/// <summary>
		/// Gets task index.
		/// </summary>
		public ushort Task => CustomBitConverter.ToUInt16(ar, Offset + 30, IsLittleEndian);

		/// <summary>
		/// Gets value change lock.
		/// </summary>
		public ushort ChangeLock => CustomBitConverter.ToUInt16(ar, Offset + 36, IsLittleEndian);

		/// <summary>
		/// Gets display lock.
		/// </summary>
		public ushort VisibleLock => CustomBitConverter.ToUInt16(ar, Offset + 40, IsLittleEndian);
		
		/// <summary>
		/// Gets increment.
		/// </summary>
		public int Increment => CustomBitConverter.ToInt32(ar, Offset + 32, IsLittleEndian);


		/// <summary>
		/// Position of first string in NXVariableDefinition.
		/// </summary>
		/// <returns>Position of first string.</returns>
		protected override int FirstStringStart()
		{
			// Strings follow the 42-byte fixed header plus the embedded value, whose length
			// depends on the data type.
			return Offset + 42 + Value.ValueAsBinary.Length;
		}
	}
}

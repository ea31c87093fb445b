using GARDEZO.Core.Variable;

namespace GARDEZO.Device.V100.Drive
{
	/// <summary>
	/// Data type numbers the V100 data element factory gives the values it creates.
	/// </summary>
	public enum IecType : ushort
	{
		/// <summary>
		/// An item with no variable has no type, the same 0 an item whose table has no Type column gets.
		/// </summary>
		Nosave = (ushort)IecDataType.Unknown,

		Sint = (ushort)IecDataType.SInt8,
		Dint = (ushort)IecDataType.DInt32,
		Udint = (ushort)IecDataType.UDInt32,

		/// <summary>
		/// Texts: STRING is the string type whose values keep the byte count they are created with
		/// (VariableValue.FixSize).
		/// </summary>
		StrChoiceEnum = (ushort)IecDataType.String,

		/// <summary>
		/// The type whose value V100VariableValueService fetches as a parameter of its reference.
		/// </summary>
		ParameterEnum = 1000
	}
}

using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of reference.
	/// </summary>
	public class NXReferenceDefinition : NXVariableDefinition, IReferenceDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
		public NXReferenceDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data, offset, isLittleEndian)
		{
		}

		/// <summary>
		/// Gets index of up key string.
		/// </summary>
		public ushort UpKeyIndex => CustomBitConverter.ToUInt16(ar, Offset + 30, IsLittleEndian);

		/// <summary>
		/// Gets index of down key string.
		/// </summary>
		public ushort DownKeyIndex => CustomBitConverter.ToUInt16(ar, Offset + 32, IsLittleEndian);
		
		/// <summary>
		/// Gets actual value pointer.
		/// </summary>
		public ushort ActualValue => CustomBitConverter.ToUInt16(ar, Offset + 34, IsLittleEndian);

		/// <summary>
		/// Position of first string in NXVariableDefinition.
		/// </summary>
		/// <returns>Position of first string.</returns>
		protected override int FirstStringStart()
		{
			// Strings follow a 38-byte header plus the value; Value here is the base one read at
			// Offset + 38, so both must agree.
			return Offset + 38 + Value.ValueAsBinary.Length;
		}
	}
}

using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of common variable.
	/// </summary>
	public class NXVariableDefinition : DataPointerBase, IVariableDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
		public NXVariableDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
		{
		}

		/// <summary>
		/// Gets variable id.
		/// </summary>
		public short Id => CustomBitConverter.ToInt16(ar, Offset, IsLittleEndian);

		/// <summary>
		/// Gets variable definition.
		/// </summary>
		public IVarDefinition VarDefinition => NxVarDefinition;

        /// <summary>
        /// Gets variable definition.
        /// </summary>
        public NXVarDefinition NxVarDefinition => new NXVarDefinition(ar, Offset + 2, IsLittleEndian);

        /// <summary>
        /// Gets current variable value.
        /// </summary>
        public IVariableValue Value => new NXVariableValue(VarDefinition.DataType, IsLittleEndian, ar, Offset + 32 + 6);
        
		/// <summary>
		/// Gets variable name.
		/// </summary>
		public string Name
		{
			// Name is the first null-terminated string after the fixed part and the value.
			get
			{
				var stringStart = FirstStringStart();
				// FirstStringStart is evaluated twice; both calls rebuild the value and must
				// return the same position.
				var length = FindNullTermination(FirstStringStart(), 0) - stringStart;

				// Returns null when the strings start at or past the end of the buffer.
				return ar.Length <= stringStart
					     ? null
					     : CustomBitConverter.ToString(ar, stringStart, length);
			}
		}

		/// <summary>
		/// Gets variable unit.
		/// </summary>
		public string Unit
		{
			get
			{
				// Unit starts one byte after the terminator of the name.
				var stringStart = FindNullTermination(FirstStringStart(), 0) + 1;
				// Skipping one terminator finds the end of the unit; a missing terminator makes
				// the end the buffer length.
				var length = FindNullTermination(FirstStringStart(), 1) - stringStart;

				return ar.Length <= stringStart
					       ? null
					       : CustomBitConverter.ToString(ar, stringStart, length);
			}
		}

		/// <summary>
		/// Position of first string.
		/// </summary>
		/// <returns>Position of first string.</returns>
		protected virtual int FirstStringStart()
		{
			// Strings follow a 32-byte header and the variable's value bytes.
			return Offset  + 32 + Value.ValueAsBinary.Length;
		}

		/// <summary>
		/// Finds null termination in ar.
		/// </summary>
		/// <param name="offset">Start position.</param>
		/// <param name="toSkip">Amount of strings to skip.</param>
		/// <returns>Position of null temination.</returns>
		private int FindNullTermination(int offset, int toSkip)
		{
			var i = offset;
			for (; i < ar.Length; i++)
			{
				if (ar[i] != 0) continue;
				if (toSkip > 0)
				{
					toSkip--;
				}
				else
				{
					return i;
				}
			}

			// Without a matching terminator the buffer length is returned, so callers read up to
			// the end.
			return i;
		}
	}
}

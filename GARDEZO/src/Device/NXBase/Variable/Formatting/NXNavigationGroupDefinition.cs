using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Parameter;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of navigation group.
	/// </summary>
	public class NXNavigationGroupDefinition : NXVariableDefinition, INavigationGroupDefinition
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
		public NXNavigationGroupDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false)
			: base(data, offset, isLittleEndian)
		{
		}

		/// <summary>
		/// Letter of navigation group.
		/// </summary>
		public char Letter => (char)ar[Offset];

		/// <summary>
		/// Gets index to text list.
		/// </summary>
        public ushort TextIndex => CustomBitConverter.ToUInt16(ar, Offset + 1, IsLittleEndian);

		/// <summary>
		/// Gets display lock.
		/// </summary>
		public ushort VisibleLock => CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian);

		/// <summary>
		/// Gets password protected.
		/// </summary>
		public ushort PasswordProtected => CustomBitConverter.ToUInt16(ar, Offset + 5, IsLittleEndian);
		
		/// <summary>
		/// Position of first string in NXVariableDefinition.
		/// </summary>
		/// <returns>Position of first string.</returns>
		protected override int FirstStringStart()
        {
            // Strings follow a seven-byte header: letter byte, then text index, visible lock and
            // password words.
            return Offset + 7;
        }
	}
}

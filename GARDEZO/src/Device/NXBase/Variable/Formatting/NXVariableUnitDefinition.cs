using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Device.NXBase.Variable.Formatting
{
    /// <summary>
    /// Definition of variable unit.
    /// </summary>
    public class NXVariableUnitDefinition : DataPointerBase, IVariableUnitDefinition
    {
	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="data">Data.</param>
	    /// <param name="offset">Offset.</param>
	    /// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
	    public NXVariableUnitDefinition(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
	    {
	    }

	    /// <summary>
        /// Gets string unit.
        /// </summary>
        public ushort UnitString => CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Gets conversion unit.
        /// </summary>
        public ushort Conversion => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
		
	    /// <summary>
	    /// Gets index.
	    /// </summary>
	    public ushort Index => CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian);
    }
}

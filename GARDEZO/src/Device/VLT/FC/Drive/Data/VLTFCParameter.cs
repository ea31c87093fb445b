/*
 * Mutable FC parameter descriptor whose number, array index and data type are set by the
 * constructor, while ConversionIndex stays 0 until assigned.
 */
using GARDEZO.Core.Transport.FC.Parameter;

namespace GARDEZO.Device.VLT.FC.Drive.Data
{
	public class VLTFCParameter : IFcParameter
	{
		public VLTFCParameter(ushort parameterNumber, byte parameterIndex, byte dataType)
		{
			ParameterIndex = parameterIndex;
			ParameterNumber = parameterNumber;
			DataType = dataType;
		}

		public short ConversionIndex { get; set; }
		public byte DataType { get; set; }
		public byte ParameterIndex { get; set; }
		public ushort ParameterNumber { get; set; }
	}
}

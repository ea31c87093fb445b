/*
 * Holds one named choice value with a visibility flag as a conversion pair.
 */
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.VLT.FC.Drive.Data
{
	public class VLTFCConversionPair : IConversionPair
	{
		public string Name { get; set; }
		public int Value { get; set; }
		public bool IsVisible { get; set; }
	}
}

/*
 * Plain settable menu element, used for the single root whose Reference sets the parameter range
 * GetMenu scans.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;


namespace GARDEZO.Device.VLT.FC.Drive.Data
{
	public class VLTFCMenuElement : IMenuElement
	{
		public IReference Reference { get; set; }
		public bool IsMenu { get; set; }
		public string MenuIndex { get; set; }
		public bool IsVisible { get; set; }
		public string Text { get; set; }
		public string HelpText { get; set; }
	}
}

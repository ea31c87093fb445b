#region Using directives

using GARDEZO.Core.Variable.Formatting;

#endregion

namespace GARDEZO.Device.NXBase.Drive.Data
{
	/// <summary>
	/// Data of conversion pair.
	/// </summary>
	public class NXConversionPair : IConversionPair
	{
		#region Constructors

		/// <summary>
		/// Constructor NXConversionPair.
		/// </summary>
		/// <param name="value">Value of conversion pair.</param>
		/// <param name="name">Name for conversion pair.</param>
        public NXConversionPair(int value, string name)
	    {
	        Value = value;
	        Name = name;
			// Every pair created here is visible, and the private setter means it cannot be hidden
			// later.
			IsVisible = true;
	    }

		#endregion

		#region Properties

		/// <summary>
		/// Name for conversion pair.
		/// </summary>
	    public string Name { get; private set; }

		/// <summary>
		/// Value of conversion pair.
		/// </summary>
		public int Value { get; private set; }

		/// <summary>
		/// Is conversion pair visible.
		/// </summary>
		public bool IsVisible { get; private set; }

		#endregion
	}
}

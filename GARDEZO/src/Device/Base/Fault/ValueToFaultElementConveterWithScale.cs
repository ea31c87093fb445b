/*
 * Formats a raw integer as decimal text, with the number of decimal places taken from the last
 * digit of a scaling type between 10 and 99.
 */
using System;
using System.Globalization;

using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Device.Base.Fault
{
	public class ValueToFaultElementConveterWithScale : ValueToFaultElementConveter
	{
		protected readonly int UnscaledValue;
		protected readonly int ScalingType;

		public ValueToFaultElementConveterWithScale(string name, int value, int scalingType) : base(name, "")
		{
			UnscaledValue = value;
			ScalingType = scalingType;
		}

		public override string Value
		{
			get
			{
				string strFormatter = "0.";
				string ret = "";

				if(ScalingType == 0)
					ret = UnscaledValue.ToString();
				else if(ScalingType >= 10 && ScalingType < 100)
				{
					// For example, a value of 1234 with type 12 gives 12.34, formatted with a dot.
					// Type 0, or a multiple of 10, gives the plain integer, and any other type
					// gives an empty string.
					int Decade = ScalingType % 10;

					if(Decade > 0)
					{
						double scaledVal = UnscaledValue / Math.Pow(10, Decade);

						for(int j = 0; j < Decade; j++)
							strFormatter += "0";

						ret = scaledVal.ToString(strFormatter, CultureInfo.InvariantCulture);
					}
					else
						ret = UnscaledValue.ToString();
				}

				return ret;
			}
		}
	}
}

/*
 * Exposes a fault time structure as five named fault elements: Year, Day, Hour, Minute and Second,
 * with no month. Position 0 to 4 maps to those names in that order, and each element is built
 * lazily from the structure's value text and then cached.
 */
using System;

using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Device.Base.Fault.Struct
{
	public class FaultStructTimeToFaultElementConverter : FaultElementConverterBase
	{
		private const string YearText = "Year";
		private const string DayText = "Day";
		private const string HourText = "Hour";
		private const string MinuteText = "Minute";
		private const string SecondText = "Second";

		private readonly IFaultStructureTime _structure;

		private ValueToFaultElementConveter _year;
		private ValueToFaultElementConveter _day;
		private ValueToFaultElementConveter _hour;
		private ValueToFaultElementConveter _minute;
		private ValueToFaultElementConveter _second;

		/// <summary>
		/// The structure is only read when an element is first requested.
		/// </summary>
		public FaultStructTimeToFaultElementConverter(string name, IFaultStructureTime structure) : base(name, null) => _structure = structure;

		/// <summary>
		/// Index 1 is Day, not a month; indices outside 0 to 4 throw.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				switch(index)
				{
					case 0: return this[YearText];
					case 1: return this[DayText];
					case 2: return this[HourText];
					case 3: return this[MinuteText];
					case 4: return this[SecondText];

					default: throw new IndexOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// The first access snapshots the value as text; later calls return the cached element.
		/// </summary>
		public override IFaultElement this[string name]
		{
			get
			{
				switch(name)
				{
					case YearText: return _year ?? (_year = new ValueToFaultElementConveter(YearText, _structure.Year.ToString()));
					case DayText: return _day ?? (_day = new ValueToFaultElementConveter(DayText, _structure.Day.ToString()));
					case HourText: return _hour ?? (_hour = new ValueToFaultElementConveter(HourText, _structure.Hour.ToString()));
					case MinuteText: return _minute ?? (_minute = new ValueToFaultElementConveter(MinuteText, _structure.Minute.ToString()));
					case SecondText: return _second ?? (_second = new ValueToFaultElementConveter(SecondText, _structure.Second.ToString()));
				}

				throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
			}
		}

		/// <summary>
		/// Matches the five cases handled by each indexer and by Contains.
		/// </summary>
		public override int Count => 5;

		public override bool Contains(string name)
		{
			switch(name)
			{
				case YearText:
				case DayText:
				case HourText:
				case MinuteText:
				case SecondText:
				return true;
			}

			return false;
		}
	}
}

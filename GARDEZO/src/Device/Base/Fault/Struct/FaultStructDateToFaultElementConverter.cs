/*
 * Exposes a fault timestamp structure as eight named fault elements: Year, Month, Day, Hour,
 * Minute, Second, Millisecond and Reserved. The position indexer maps 0 to 7 onto those names in
 * that order and forwards to the name indexer. The name indexer creates each element on its first
 * request from the structure's current value as text, and caches it.
 */
using System;

using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Device.Base.Fault.Struct
{
	public class FaultStructDateToFaultElementConverter : FaultElementConverterBase
	{
		private const string YearText = "Year";
		private const string MonthText = "Month";
		private const string DayText = "Day";
		private const string HourText = "Hour";
		private const string MinuteText = "Minute";
		private const string SecondText = "Second";
		private const string MillisecondText = "Millisecond";
		private const string ReservedText = "Reserved";

		/// <summary>
		/// Read only when an element is first built, so values that change afterwards are not shown
		/// by elements already cached.
		/// </summary>
		private readonly IFaultStructureDate _structure;

		private ValueToFaultElementConveter _year;
		private ValueToFaultElementConveter _month;
		private ValueToFaultElementConveter _day;
		private ValueToFaultElementConveter _hour;
		private ValueToFaultElementConveter _minute;
		private ValueToFaultElementConveter _second;
		private ValueToFaultElementConveter _millisecond;
		private ValueToFaultElementConveter _reserved;

		public FaultStructDateToFaultElementConverter(string name, IFaultStructureDate structure) : base(name, null) => _structure = structure;

		/// <summary>
		/// Index 0 is Year and 7 is Reserved; anything else throws.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				switch(index)
				{
					case 0: return this[YearText];
					case 1: return this[MonthText];
					case 2: return this[DayText];
					case 3: return this[HourText];
					case 4: return this[MinuteText];
					case 5: return this[SecondText];
					case 6: return this[MillisecondText];
					case 7: return this[ReservedText];

					default: throw new IndexOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Built lazily; each cached element holds the value's ToString text from the moment of
		/// first access.
		/// </summary>
		public override IFaultElement this[string name]
		{
			get
			{
				switch(name)
				{
					case YearText: return _year ?? (_year = new ValueToFaultElementConveter(YearText, _structure.Year.ToString()));
					case MonthText: return _month ?? (_month = new ValueToFaultElementConveter(MonthText, _structure.Month.ToString()));
					case DayText: return _day ?? (_day = new ValueToFaultElementConveter(DayText, _structure.Day.ToString()));
					case HourText: return _hour ?? (_hour = new ValueToFaultElementConveter(HourText, _structure.Hour.ToString()));
					case MinuteText: return _minute ?? (_minute = new ValueToFaultElementConveter(MinuteText, _structure.Minute.ToString()));
					case SecondText: return _second ?? (_second = new ValueToFaultElementConveter(SecondText, _structure.Second.ToString()));
					case MillisecondText: return _millisecond ?? (_millisecond = new ValueToFaultElementConveter(MillisecondText, _structure.Millisecond.ToString()));
					case ReservedText: return _reserved ?? (_reserved = new ValueToFaultElementConveter(ReservedText, _structure.Reserved.ToString()));
				}

				// Reached for null or unmatched names, with case-sensitive matching.
				throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
			}
		}

		/// <summary>
		/// Kept in step with the eight cases in each indexer and in Contains.
		/// </summary>
		public override int Count => 8;

		/// <summary>
		/// Returns true exactly for the names the name indexer handles.
		/// </summary>
		public override bool Contains(string name)
		{
			switch(name)
			{
				case YearText:
				case MonthText:
				case DayText:
				case HourText:
				case MinuteText:
				case SecondText:
				case MillisecondText:
				case ReservedText:
				return true;
			}

			return false;
		}
	}
}

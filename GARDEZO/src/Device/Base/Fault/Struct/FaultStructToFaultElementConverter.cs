/*
 * Exposes a fault structure as a named fault element with 19 fixed children, reachable by a
 * position from 0 to 18 or by name. Plain fields become string leaf elements via ToString, while
 * Time, FaultDataEvent and FaultDate become nested converters. Each child is built on first
 * request from the structure's current value and then held in a field, so repeated lookups return
 * the same object and do not see later changes to the structure.
 */
using System;
using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Device.Base.Fault.Struct
{
	public class FaultStructToFaultElementConverter : FaultElementConverterBase
	{
		#region Constant

		private const string FcodeText = "Fcode";
		private const string FclassText = "Fclass";
		private const string FtypeText = "Ftype";
		private const string FcounterText = "Fcounter";
		private const string FaultTextText = "FaultText";
		private const string TimeText = "Time";
		private const string FaultDataEventText = "FaultDataEvent";
		private const string FaultDateText = "FaultDate";
		private const string SpecialDataTypeText = "SpecialDataType";
		private const string DeviceNumberText = "DeviceNumber";
		private const string SpecialCodeText = "SpecialCode";
		private const string SubcodeText = "Subcode";
		private const string FaultSubcodeText = "FaultSubcode";
		private const string ModuleText = "Module";
		private const string SubmoduleText = "Submodule";
		private const string FaultNumberText = "FaultNumber";
		private const string SourceText = "Source";
		private const string SourceTxtText = "SourceText";
		private const string SafetyFunctionText = "SafetyFunction";

		#endregion

		/// <summary>
		/// Read lazily: each member is pulled only when its child element is first requested.
		/// </summary>
		private readonly IFaultStructure _structure;

		/// <summary>
		/// The name goes to the base class; the second base argument is null.
		/// </summary>
		public FaultStructToFaultElementConverter(string name, IFaultStructure structure)
			: base(name, null)
		{
			_structure = structure;
		}

		/// <summary>
		/// This switch fixes the child order; for example index 5 resolves to Time and so to the
		/// nested time converter. Adding a field means a new case here, in the name indexer and in
		/// Contains, plus raising Count, or they fall out of step.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return this[FcodeText];
					case 1:
						return this[FclassText];
					case 2:
						return this[FtypeText];
					case 3:
						return this[FcounterText];
					case 4:
						return this[FaultTextText];
					case 5:
						return this[TimeText];
					case 6:
						return this[FaultDataEventText];
					case 7:
						return this[FaultDateText];
					case 8:
						return this[SpecialDataTypeText];
					case 9:
						return this[DeviceNumberText];
					case 10:
						return this[SpecialCodeText];
					case 11:
						return this[SubcodeText];
					case 12:
						return this[FaultSubcodeText];
					case 13:
						return this[ModuleText];
					case 14:
						return this[SubmoduleText];
					case 15:
						return this[FaultNumberText];
					case 16:
						return this[SourceText];
					case 17:
						return this[SourceTxtText];
					case 18:
						return this[SafetyFunctionText];
						
					default:
						throw new IndexOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Each case builds its converter only while the cache field is still null and stores it,
		/// so later calls return the stored instance. Any name outside the 19 constants reaches the
		/// default and throws ArgumentOutOfRangeException.
		/// </summary>
		public override IFaultElement this[string name]
		{
			get
			{
				switch (name)
				{
					case FcodeText:
						return _fcode ?? (_fcode = new ValueToFaultElementConveter(FcodeText, _structure.Fcode.ToString()));

					case FclassText:
						return _fclass ?? (_fclass = new ValueToFaultElementConveter(FclassText, _structure.Fclass.ToString()));

					case FtypeText:
						return _ftype ?? (_ftype = new ValueToFaultElementConveter(FtypeText, _structure.Ftype.ToString()));

					case FcounterText:
						return _fcounter ?? (_fcounter = new ValueToFaultElementConveter(FcounterText, _structure.Fcounter.ToString()));

					case FaultTextText:
						// FaultText, SourceText and SafetyFunction are handed over as they are,
						// while the other leaf fields go through ToString.
						return _faultText ?? (_faultText = new ValueToFaultElementConveter(FaultTextText, _structure.FaultText));

					case TimeText:
						// Time is wrapped in its own converter, making it a fault element in its
						// own right rather than a flat string; FaultDataEvent and FaultDate below
						// are handled the same way.
						return _time ?? (_time = new FaultStructTimeToFaultElementConverter(TimeText, _structure.Time));

					case FaultDataEventText:
						return _faultDataEvent ?? (_faultDataEvent = new FaultStructDataEventToFaultElementConverter(FaultDataEventText, _structure.FaultDataEvent));

					case FaultDateText:
						return _faultDate ?? (_faultDate = new FaultStructDateToFaultElementConverter(FaultDateText, _structure.FaultDate));

					case SpecialDataTypeText:
						return _specialDataType ?? (_specialDataType = new ValueToFaultElementConveter(SpecialDataTypeText, _structure.SpecialDataType.ToString()));

					case DeviceNumberText:
						return _deviceNumber ?? (_deviceNumber = new ValueToFaultElementConveter(DeviceNumberText, _structure.DeviceNumber.ToString()));

					case SpecialCodeText:
						return _specialCode ?? (_specialCode = new ValueToFaultElementConveter(SpecialCodeText, _structure.SpecialCode.ToString()));

					case SubcodeText:
						return _subcode ?? (_subcode = new ValueToFaultElementConveter(SubcodeText, _structure.Subcode.ToString()));

					case FaultSubcodeText:
						return _faultSubcode ?? (_faultSubcode = new ValueToFaultElementConveter(FaultSubcodeText, _structure.FaultSubcode.ToString()));

					case ModuleText:
						return _module ?? (_module = new ValueToFaultElementConveter(ModuleText, _structure.Module.ToString()));

					case SubmoduleText:
						return _submodule ?? (_submodule = new ValueToFaultElementConveter(SubmoduleText, _structure.Submodule.ToString()));

					case FaultNumberText:
						// Public names differ from the structure's members here: FaultNumber reads
						// VseErroNumber, Source reads VseErrorSource and SourceText reads
						// VseErrorSourceTxt.
						return _faultNumber ?? (_faultNumber = new ValueToFaultElementConveter(FaultNumberText, _structure.VseErroNumber.ToString()));

					case SourceText:
						return _source ?? (_source = new ValueToFaultElementConveter(SourceText, _structure.VseErrorSource.ToString()));

					case SourceTxtText:
						return _sourceText ?? (_sourceText = new ValueToFaultElementConveter(SourceTxtText, _structure.VseErrorSourceTxt));

					case SafetyFunctionText:
						return _safetyFunction ?? (_safetyFunction = new ValueToFaultElementConveter(SafetyFunctionText, _structure.VseSafetyFunction));

					default:
						throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
				}
			}
		}

		/// <summary>
		/// Matches the index switch, which covers 0 to 18, so a loop from 0 to Count - 1 never
		/// reaches its IndexOutOfRangeException default.
		/// </summary>
		public override int Count
		{
			get { return 19; }
		}

		/// <summary>
		/// Lists the same 19 names the name indexer accepts, so a true result means that indexer
		/// will not reach its throwing default; matching is exact and case-sensitive.
		/// </summary>
		public override bool Contains(string name)
		{
			switch (name)
			{
				case FcodeText:
				case FclassText:
				case FtypeText:
				case FcounterText:
				case FaultTextText:
				case TimeText:
				case FaultDataEventText:
				case FaultDateText:
				case SpecialDataTypeText:
				case DeviceNumberText:
				case SpecialCodeText:
				case SubcodeText:
				case FaultSubcodeText:
				case ModuleText:
				case SubmoduleText:
				case FaultNumberText:
				case SourceText:
				case SourceTxtText:
				case SafetyFunctionText:
					{
						return true;
					}

				default:
					{
						return false;
					}
			}
		}

		/// <summary>
		/// One cache slot per child, each null until that child is first requested; the three
		/// differently typed fields hold the nested time, data event and date converters.
		/// </summary>
		private ValueToFaultElementConveter _fcode;
		private ValueToFaultElementConveter _fclass;
		private ValueToFaultElementConveter _ftype;
		private ValueToFaultElementConveter _fcounter;
		private ValueToFaultElementConveter _faultText;
		private FaultStructTimeToFaultElementConverter _time;
		private FaultStructDataEventToFaultElementConverter _faultDataEvent;
		private FaultStructDateToFaultElementConverter _faultDate;
		private ValueToFaultElementConveter _specialDataType;
		private ValueToFaultElementConveter _deviceNumber;
		private ValueToFaultElementConveter _specialCode;
		private ValueToFaultElementConveter _subcode;
		private ValueToFaultElementConveter _faultSubcode;
		private ValueToFaultElementConveter _module;
		private ValueToFaultElementConveter _submodule;
		private ValueToFaultElementConveter _faultNumber;
		private ValueToFaultElementConveter _source;
		private ValueToFaultElementConveter _sourceText;
		private ValueToFaultElementConveter _safetyFunction;
	}
}

/*
 * Exposes one fault data event as 17 named fault elements: frequency, motor current, voltage,
 * power and torque, the status flags, DC voltage, unit temperature, and the two format values and
 * the MC status. Elements can be fetched by position or by name, and the position indexer forwards
 * to the name indexer. The name indexer builds each element the first time it is asked for,
 * reading that value from the structure once, and caches it in its field. Later reads of the same
 * element return that cached snapshot, even if the structure's values change.
 */
using System;

using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Device.Base.Fault.Struct
{
	public class FaultStructDataEventToFaultElementConverter : FaultElementConverterBase
	{
		private const string FreqOutText = "FreqOut";
		private const string FreqFormatText = "FreqFormat";
		private const string MotorCurrentText = "MotorCurrent";
		private const string CurrentFormatText = "CurrentFormat";
		private const string MotorVoltageText = "MotorVoltage";
		private const string MotorPowerText = "MotorPower";
		private const string MotorTorqueText = "MotorTorque";
		private const string McStatusText = "MCStatus";
		private const string DcVoltageText = "DCVoltage";
		private const string UnitTemperatureText = "UnitTemperature";
		private const string ReadyText = "Ready";
		private const string RunText = "Run";
		private const string DirectionText = "Direction";
		private const string FaultText = "Fault";
		private const string WarningText = "Warning";
		private const string AtReferenceText = "AtReference";
		private const string ZeroSpeedText = "ZeroSpeed";

		/// <summary>
		/// Source of every element value; the constructor stores it without a null check, so a null
		/// here fails only when an element is first built.
		/// </summary>
		private readonly IFaultStructureDataEvent _structure;

		/// <summary>
		/// Each cache field stays null until its element is first requested through the name
		/// indexer, and then holds that same instance from then on.
		/// </summary>
		private ValueToFaultElementConveter _freqOut;
		private ValueToFaultElementConveter _freqFormat;
		private ValueToFaultElementConveter _motorCurrent;
		private ValueToFaultElementConveter _currentFormat;
		private ValueToFaultElementConveter _motorVoltage;
		private ValueToFaultElementConveter _motorPower;
		private ValueToFaultElementConveter _motorTorque;
		private ValueToFaultElementConveter _mcStatus;
		private ValueToFaultElementConveter _dcVoltage;
		private ValueToFaultElementConveter _unitTemperature;

		private ValueToFaultElementConveter _ready;
		private ValueToFaultElementConveter _run;
		private ValueToFaultElementConveter _direction;
		private ValueToFaultElementConveter _fault;
		private ValueToFaultElementConveter _warning;
		private ValueToFaultElementConveter _atReference;
		private ValueToFaultElementConveter _zeroSpeed;

		public FaultStructDataEventToFaultElementConverter(string name, IFaultStructureDataEvent structure) : base(name, null) => _structure = structure;

		/// <summary>
		/// Positions do not follow the constant or field order: 0 to 4 are the measured values, 5
		/// to 11 the flags, 12 and 13 DC voltage and temperature, and 14 to 16 the formats and MC
		/// status. Callers that iterate from 0 to Count - 1 get the elements in this order.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				switch(index)
				{
					case 0: return this[FreqOutText];
					case 1: return this[MotorCurrentText];
					case 2: return this[MotorVoltageText];
					case 3: return this[MotorPowerText];
					case 4: return this[MotorTorqueText];

					case 5: return this[ReadyText];
					case 6: return this[RunText];
					case 7: return this[DirectionText];
					case 8: return this[FaultText];
					case 9: return this[WarningText];
					case 10: return this[AtReferenceText];
					case 11: return this[ZeroSpeedText];

					case 12: return this[DcVoltageText];
					case 13: return this[UnitTemperatureText];

					case 14: return this[FreqFormatText];
					case 15: return this[CurrentFormatText];
					case 16: return this[McStatusText];

					// Any index outside 0 to 16, including negative ones, ends here.
					default: throw new IndexOutOfRangeException();
				}
			}
		}

		public override IFaultElement this[string name]
		{
			get
			{
				switch(name)
				{
					// Frequency is shown scaled by the event's own FreqFormat. For example, a
					// format of 12 with a raw 5000 gives "50.00".
					case FreqOutText: return _freqOut ?? (_freqOut = new ValueToFaultElementConveterWithScale(FreqOutText, _structure.FreqOut, _structure.FreqFormat));
					case FreqFormatText: return _freqFormat ?? (_freqFormat = new ValueToFaultElementConveter(FreqFormatText, _structure.FreqFormat.ToString()));
					// Current is scaled by CurrentFormat in the same way that frequency is scaled
					// by FreqFormat.
					case MotorCurrentText: return _motorCurrent ?? (_motorCurrent = new ValueToFaultElementConveterWithScale(MotorCurrentText, _structure.MotorCurrent, _structure.CurrentFormat));
					case CurrentFormatText: return _currentFormat ?? (_currentFormat = new ValueToFaultElementConveter(CurrentFormatText, _structure.CurrentFormat.ToString()));
					// Voltage, power and torque use a fixed scaling type of 11, which means one
					// decimal place: a raw 2305 reads as "230.5".
					case MotorVoltageText: return _motorVoltage ?? (_motorVoltage = new ValueToFaultElementConveterWithScale(MotorVoltageText, _structure.MotorVoltage, 11));
					case MotorPowerText: return _motorPower ?? (_motorPower = new ValueToFaultElementConveterWithScale(MotorPowerText, _structure.MotorPower, 11));
					case MotorTorqueText: return _motorTorque ?? (_motorTorque = new ValueToFaultElementConveterWithScale(MotorTorqueText, _structure.MotorTorque, 11));
					case McStatusText: return _mcStatus ?? (_mcStatus = new ValueToFaultElementConveter(McStatusText, _structure.MCStatus.ToString()));
					case DcVoltageText: return _dcVoltage ?? (_dcVoltage = new ValueToFaultElementConveter(DcVoltageText, _structure.DCVoltage.ToString()));
					case UnitTemperatureText: return _unitTemperature ?? (_unitTemperature = new ValueToFaultElementConveter(UnitTemperatureText, _structure.UnitTemperature.ToString()));

					case ReadyText: return _ready ?? (_ready = new ValueToFaultElementConveter(ReadyText, _structure.Ready.ToString()));
					case RunText: return _run ?? (_run = new ValueToFaultElementConveter(RunText, _structure.Run.ToString()));
					case DirectionText: return _direction ?? (_direction = new ValueToFaultElementConveter(DirectionText, _structure.Direction.ToString()));
					case FaultText: return _fault ?? (_fault = new ValueToFaultElementConveter(FaultText, _structure.Fault.ToString()));
					case WarningText: return _warning ?? (_warning = new ValueToFaultElementConveter(WarningText, _structure.Warning.ToString()));
					case AtReferenceText: return _atReference ?? (_atReference = new ValueToFaultElementConveter(AtReferenceText, _structure.AtReference.ToString()));
					case ZeroSpeedText: return _zeroSpeed ?? (_zeroSpeed = new ValueToFaultElementConveter(ZeroSpeedText, _structure.ZeroSpeed.ToString()));
				}

				// A null or unknown name matches no case and reaches this throw. Names are
				// compared by exact, case-sensitive string equality.
				throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
			}
		}

		/// <summary>
		/// Must equal the number of cases in both indexers and in Contains; adding an element means
		/// updating all four places.
		/// </summary>
		public override int Count => 17;

		/// <summary>
		/// Accepts exactly the names that the name indexer can build, so a true result guarantees
		/// the indexer will not throw.
		/// </summary>
		public override bool Contains(string name)
		{
			switch(name)
			{
				case FreqOutText:
				case FreqFormatText:
				case MotorCurrentText:
				case CurrentFormatText:
				case MotorVoltageText:
				case MotorPowerText:
				case MotorTorqueText:
				case McStatusText:
				case DcVoltageText:
				case UnitTemperatureText:

				case ReadyText:
				case RunText:
				case DirectionText:
				case FaultText:
				case WarningText:
				case AtReferenceText:
				case ZeroSpeedText:

				return true;
			}

			return false;
		}
	}
}

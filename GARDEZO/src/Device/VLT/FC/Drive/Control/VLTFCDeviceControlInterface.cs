/*
 * Reads drive state over the FC protocol and maps it into generic process data, while the reset,
 * LED, app-closing, start and stop commands and the KeepAlive getter throw NotImplementedException
 * with one shared message. GetStatus reads the status word, then output speed and the two
 * reference limits, each through ReferenceParameter.Get on the inherited VariableValueService. A
 * failed read leaves the matching ProcessData fields at their defaults. SpeedReferenceUnit makes
 * two dependent reads, and the result of the first picks the array index of the second.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Control;
using GARDEZO.Device.VLT.Common.Drive.Control;
using GARDEZO.Device.VLT.Common.Variable;
using System;
using System.Collections;

namespace GARDEZO.Device.VLT.FC.Drive.Control
{
	/// <summary>
	/// Device control interface via FC protocol.
	/// </summary>
	public class VLTFCDeviceControlInterface : VLTDeviceControlInterfaceBase
	{
		private readonly string _noFcpOverTcpSupportMessage = "Not implemented for FC over TCP";

		/// <summary>
		/// Used only by SpeedReferenceUnit to build FC references.
		/// </summary>
		private readonly IReferenceFactory _referenceFactory;

		#region Parameters

		private const int MotorSpeedUnitId = 2;

		private readonly ReferenceParameter _paramKWhCounter =
			new VLTReferenceParameter(1502, 0, 7, "75", 0);
		/// <summary>
		/// The status word, speed and reference limits below are read by GetStatus, which receives
		/// each value as a string and parses it.
		/// </summary>
		private readonly ReferenceParameter _paramStatusWord =
			new VLTReferenceParameter(1603, 0, 35, "0", 0);
		private readonly ReferenceParameter _paramSpeedRPM =
			new VLTReferenceParameter(1617, 0, 4, "67", 0);
		private readonly ReferenceParameter _paramMinRef =
			new VLTReferenceParameter(302, 0, 4, "-3", 0);
		private readonly ReferenceParameter _paramMaxRef =
			new VLTReferenceParameter(303, 0, 4, "-3", 0);

		#endregion Parameters

		public VLTFCDeviceControlInterface(IVariableValueService variableValueService, IDataModelService dataModelService,
			IReferenceFactory referenceFactory, ILogger logger, ITimer timer, short pollTimeMs = 2000)
			: base(variableValueService, dataModelService, logger)
		{
			_referenceFactory = referenceFactory;
		}

		public override event DeviceStatusUpdated StatusUpdatedEvent;

		public override void ResetActiveFaults()
		{
			throw new NotImplementedException(_noFcpOverTcpSupportMessage);
		}

		public override void BlinkLed(int timeMs)
		{
			throw new NotImplementedException(_noFcpOverTcpSupportMessage);
		}

		public override void SignalAppClosing()
		{
			throw new NotImplementedException(_noFcpOverTcpSupportMessage);
		}

		public override void StartMotor(bool start)
		{
			throw new NotImplementedException(_noFcpOverTcpSupportMessage);
		}

		public override void StopMotor(bool stop)
		{
			throw new NotImplementedException(_noFcpOverTcpSupportMessage);
		}

		public override bool KeepAlive
		{
			get => throw new NotImplementedException(_noFcpOverTcpSupportMessage);
			set { }
		}

		/// <summary>
		/// Reads always give 0 and writes are discarded here; GetStatus reads reference limits from
		/// parameters of its own.
		/// </summary>
		public override double SpeedReference
		{
			get => 0;
			set { }
		}

		public override double SpeedReferenceMin => 0;

		public override double SpeedReferenceMax => 0;

		public override string SpeedReferenceUnit
		{
			get
			{
				// The first read, at array index 0, returns a number that is cast to byte and used
				// as the array index of the second read, whose string is returned as the unit.
				var arrayIndex = VariableValueService.GetVariableValue(_referenceFactory.CreateFcReference(MotorSpeedUnitId, 0, 0, 0), 5);
				return VariableValueService.GetVariableValue(_referenceFactory.CreateFcReference(MotorSpeedUnitId, (byte)arrayIndex.Value.ValueAsDouble, 0, 0), 9).Value.ValueAsString;
			}
		}

		#region ProcessData Update

		public override IProcessData GetStatus()
		{
			ProcessData processData = new ProcessData();

			IServiceReturn<IVariableValue> controlStatusWord = ReferenceParameter.Get(VariableValueService, _paramStatusWord);

			BitArray statusWordBits = null;
			if (controlStatusWord != null && controlStatusWord.Ok)
			{
				string statusWordStr = controlStatusWord.Value.ValueAsString;
				// The status word arrives as decimal text, so Convert.ToUInt32 throws
				// FormatException or OverflowException for text that is not a uint.
				processData.StatusWord = Convert.ToUInt32(statusWordStr);
				// BitArray numbers bits from the least significant, and each state is 1 plus its
				// bit: status word 10 (binary 1010) sets bits 1 and 3, giving DeviceState 2,
				// FaultState 2, AlarmState 1 and ControlState 1.
				statusWordBits = new BitArray(new[] { (int)processData.StatusWord });

				// Device state is determined by: Start bit and mains interrupt
				processData.DeviceState = (DeviceState)(1 + Convert.ToInt32(statusWordBits[1]));
				// Fault state is determined by: Warning, trip lock and bit 2 (trip normal)
				processData.FaultState = (FaultState)(1 + Convert.ToInt32(statusWordBits[3] | statusWordBits[4] | statusWordBits[6]));
				// Alarm state is determined by: Alarm
				processData.AlarmState = (AlarmState)(1 + Convert.ToInt32(statusWordBits[7]));
				// Control (local/remote) state is determined by: Local drive control 
				processData.ControlState = (ControlState)(1 + Convert.ToInt32(statusWordBits[0]));
			}

			IServiceReturn<IVariableValue> outputSpeed = ReferenceParameter.Get(VariableValueService, _paramSpeedRPM);
			IServiceReturn<IVariableValue> minRefValue = ReferenceParameter.Get(VariableValueService, _paramMinRef);
			IServiceReturn<IVariableValue> maxRefValue = ReferenceParameter.Get(VariableValueService, _paramMaxRef);
			// All three reads must succeed; otherwise speed ratio, direction and motor state keep
			// their defaults.
			if (outputSpeed != null && outputSpeed.Ok
				&& minRefValue != null && minRefValue.Ok
				&& maxRefValue != null && maxRefValue.Ok)
			{
				double minRef = (double)Convert.ChangeType(minRefValue.Value.ValueAsString, typeof(double));
				double maxRef = (double)Convert.ChangeType(maxRefValue.Value.ValueAsString, typeof(double));
				double _speedRPM = (double)Convert.ChangeType(outputSpeed.Value.ValueAsString, typeof(double));

				double speedPercent;
				// The ratio is a fraction, not scaled to 100: positive speed is divided by the max
				// reference (750 over 1500 gives 0.5), zero or negative speed by the min reference
				// (-300 over -1500 gives 0.2), and a min reference of 0 gives 0.
				if (_speedRPM > 0)
				{
					speedPercent = _speedRPM / maxRef;
				}
				else
				{
					speedPercent = minRef != 0 ? _speedRPM / minRef : 0;
				}
				processData.ActualSpeedInReferenceUnits = speedPercent;

				// Zero speed counts as clockwise.
				processData.MotorDirection = _speedRPM >= 0 ? MotorDirection.Clockwise : MotorDirection.CounterClockwise;
				processData.MotorState = Math.Abs(_speedRPM) != 0 ? MotorState.Running : MotorState.NotRunning;
			}

			// Status word bit 8 alone can mark the motor running when speed reads zero; this is
			// skipped when the status word read failed and statusWordBits is still null.
			if (processData.MotorState == MotorState.NotRunning && statusWordBits != null && statusWordBits[8])
			{
				processData.MotorState = MotorState.Running;
			}

			return processData;
		}

		#endregion ProcessData Update
	}
}

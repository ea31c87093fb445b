/*
 * Sends motor commands to a drive and polls its status. The public commands (start, stop, speed,
 * reset) all go through SetProcessData, which turns them into numbered firmware-command writes on
 * ScControlPlaceObject, pulsing some as a 1 then a 0 with a delay between. Status comes from
 * VariableObject reads by index in GetProcessData, which fill the shared ProcessData object. Those
 * reads are triggered either by GetStatus or by the poll timer started in the constructor, which
 * acts only while KeepAlive is true. PcControl links the two paths: Start and Stop set and clear
 * it, and every successful control-place read overwrites it.
 */
namespace GARDEZO.Device.NXBase.Drive.Control
{
    using FaultState = GARDEZO.Core.Device.Control.FaultState;
    using Common.Utils.Conversion;
    using Core.Common.Logger;
    using Core.Device.Control;
    using Core.Platform.Timers;
    using System;
    using Common;
    using Core.Platform.Threading.Tasks;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using System.Collections.Generic;
    using Base.Control;


    public class NXDeviceControlInterface : IDeviceControlInterface
    {
        /// <summary>
        /// Internal command set; SetProcessData maps each value to one or more firmware-command
        /// writes.
        /// </summary>
        private enum Command
        {
            Stop,
            CoastStop,
            Start,
            Speed,
            Reset,
            Reverse
        }

        /// <summary>
        /// Read in GetProcessData to fill ActualSpeedInReferenceUnits, with the raw value divided
        /// by 100.
        /// </summary>
        private const short SpeedReferenceIndex = -734;
        /// <summary>
        /// Wait passed to Delay between the two edges of a pulsed command, and before a Start
        /// rising edge.
        /// </summary>
        private const short CommandEdgeDelay = 100;

        private readonly ILogger _logger;
        private readonly ITimer _pollTimer;
        private readonly ICurrentTask _currentTask;
        private double _speedReference;
        /// <summary>
        /// True after Start has written 1 to firmware command 1, and false after a Stop. Each
        /// successful control-place poll resets it, setting it true only when the place reads 0.
        /// </summary>
        protected bool PcControl;
        private bool _rotateCounterclockwise;

        protected readonly IVariableObject VariableObject;
        protected readonly IScControlPlaceObject ScControlPlaceObject;
        protected readonly ProcessData ProcessData = new ProcessData();
        /// <summary>
        /// Protected and writable, so derived types can point the status-word and control-place
        /// reads at other indices.
        /// </summary>
        protected short StatusWordIndex = -1084;
        protected short ControlPlaceIndex = -614;

        /// <summary>
        /// The timer starts here, before any derived constructor body runs. TimerEvent stays idle
        /// until KeepAlive is set, and KeepAlive defaults to false.
        /// </summary>
        protected NXDeviceControlInterface(IVariableObject variableObject, IScControlPlaceObject scControlPlaceObject, ILogger logger, ITimer timer,
            ICurrentTask currentTask, short pollTimeMs = 2000)
        {
            VariableObject = variableObject;
            ScControlPlaceObject = scControlPlaceObject;
            _logger = logger;
            _pollTimer = timer;
            _currentTask = currentTask;

            _pollTimer.Callback = TimerEvent;
            _pollTimer.Start(pollTimeMs);
        }

        #region Implementation of IDeviceControlInterface

        /// <summary>
        /// Helper to stop the process data poll timer when the control is destroyed.
        /// </summary>
        ~NXDeviceControlInterface()
        {
            _pollTimer?.Dispose();
        }

        /// <summary>
        /// Polls only while KeepAlive is true; otherwise the timer tick does nothing.
        /// </summary>
        private void TimerEvent(object obj)
        {
            if (KeepAlive)
                GetProcessDataAndCallUpdateEvent();
        }

        public event DeviceStatusUpdated StatusUpdatedEvent;

        public bool KeepAlive { get; set; }
        private bool RotateCounterclockwise
        {
            // Writes the Reverse command only when the direction changes. The field starts false,
            // so no direction write happens until the first negative speed.
            set
            {
                if (value != _rotateCounterclockwise)
                {
                    _rotateCounterclockwise = value;
                    SetProcessData(Command.Reverse);
                }
            }
        }
        public double SpeedReference
        {
            get
            {
                return _speedReference;
            }

            // Accepts -100 to 100 inclusive. The sign sets the direction before the magnitude is
            // sent: setting -25 after a positive value first writes 1 to command 3, then 2500 to
            // command 2.
            set
            {
                if (value < SpeedReferenceMin || value > SpeedReferenceMax)
                    throw new ArgumentOutOfRangeException("value");
                _speedReference = value;
                RotateCounterclockwise = value < 0;
                SetProcessData(Command.Speed);
            }
        }
        public double SpeedReferenceMin => -100;
        public double SpeedReferenceMax => 100;

        public string SpeedReferenceUnit => "%";

        public void StartMotor(bool handsOn = true)
        {
            SetProcessData(Command.Start);
        }

        public void StopMotor(bool coastStop = false)
        {
            SetProcessData(coastStop ? Command.CoastStop : Command.Stop);
        }

        public void ResetActiveFaults()
        {
            SetProcessData(Command.Reset);
        }
        /// <summary>
        /// Reads status synchronously, raises StatusUpdatedEvent, and returns the same ProcessData
        /// instance every time, so later polls change what the caller holds.
        /// </summary>
        public IProcessData GetStatus()
        {
            GetProcessDataAndCallUpdateEvent();
            return ProcessData;
        }
        public void BlinkLed(int timeMs)
        {
            throw new NotSupportedException("Functionality not supported by this drive type!");
        }

        public void SignalAppClosing()
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Firmware commands by their use here: 1 is written 1 before a Start when PcControl is
        /// false and 0 after a Stop, 2 carries speed, 3 carries direction, 4 is pulsed by Reset, 5
        /// is set to 1 by Start and 0 by a stop, and 6 is pulsed by CoastStop.
        /// </summary>
        private void SetProcessData(Command command)
        {
            if (command == Command.Start && !PcControl)
            {
                ScControlPlaceObject.WriteFwCommand(1, new byte[] { 1 });
                PcControl = true;
            }

            switch (command)
            {
                // Pulses command 6, then clears command 5 as a plain Stop does.
                case Command.CoastStop:
                    ScControlPlaceObject.WriteFwCommand(6, new byte[] { 1 });
                    _currentTask.Delay(CommandEdgeDelay);
                    ScControlPlaceObject.WriteFwCommand(6, new byte[] { 0 });
                    ScControlPlaceObject.WriteFwCommand(5, new byte[] { 0 });
                    break;
                case Command.Stop:
                    ScControlPlaceObject.WriteFwCommand(5, new byte[] { 0 });
                    break;
                case Command.Reset:
                    ScControlPlaceObject.WriteFwCommand(4, new byte[] { 1});
                    _currentTask.Delay(CommandEdgeDelay);
                    ScControlPlaceObject.WriteFwCommand(4, new byte[] { 0 });
                    break;
                case Command.Reverse:
                    ScControlPlaceObject.WriteFwCommand(3, _rotateCounterclockwise ? new byte[] { 1 } : new byte[] { 0 });
                    break;
                case Command.Speed:
                {
                    // Sends the magnitude only, in hundredths of a percent: 37.5 and -37.5 both
                    // become 3750, with the sign going through command 3. The range check keeps
                    // the value at most 10000, inside ushort.
                    var speedRef = (ushort) (Math.Abs(_speedReference) * 100.0);
                    ScControlPlaceObject.WriteFwCommand(2, CustomBitConverter.GetBytes(speedRef, false));
                }
                    break;
                case Command.Start:
                {
                    var speedRef = (ushort)(Math.Abs(_speedReference) * 100.0);
                    ScControlPlaceObject.WriteFwCommand(2, CustomBitConverter.GetBytes(speedRef, false));
                    // When the last polled state is not Running, command 5 is dropped to 0 and
                    // held for the delay, so the following 1 is a fresh rising edge. When the
                    // motor is already running, 1 is written directly. The choice uses the last
                    // poll, not a new read.
                    if (ProcessData.MotorState != MotorState.Running)
                    {
                        ScControlPlaceObject.WriteFwCommand(5, new byte[] {0});
                        _currentTask.Delay(CommandEdgeDelay);
                    }
                    ScControlPlaceObject.WriteFwCommand(5, new byte[] {1});
                }
                    break;
            }

            // Runs after the switch, so the command 5 and 6 writes go out before command 1 is set
            // back to 0.
            if ((command == Command.Stop || command == Command.CoastStop) && PcControl)
            {
                PcControl = false;
                ScControlPlaceObject.WriteFwCommand(1, new byte[] { 0 });
            }
        }

        private void GetProcessDataAndCallUpdateEvent()
        {
            GetProcessData();
            // Called from both the timer callback and GetStatus; handlers receive the shared
            // ProcessData.
            if (StatusUpdatedEvent != null)
                StatusUpdatedEvent(ProcessData);
        }

        protected virtual void GetProcessData()
        {
            // Status word
            IList<Core.Common.Variable.IVariableValue> result;
            var success = VariableObject.GetValuesByIndex(StatusWordIndex, out result);

            // A failed read leaves the previous status fields as they were.
            if (success)
            {
                // Example: 0x0B sets Ready, Running, Clockwise, Fault and NoAlarm.
                var statusWord = Convert.ToUInt16(result[0].UnformattedValue);
                ProcessData.StatusWord = statusWord;

                ProcessData.DeviceState = (statusWord & 0x1) != 0 ? DeviceState.Ready : DeviceState.NotReady;
                ProcessData.MotorState = (statusWord & 0x2) != 0 ? MotorState.Running : MotorState.NotRunning;
                ProcessData.MotorDirection = (statusWord & 0x4) != 0 ? MotorDirection.CounterClockwise : MotorDirection.Clockwise;
                ProcessData.FaultState = (statusWord & 0x8) != 0 ? FaultState.Fault : FaultState.NoFault;
                ProcessData.AlarmState = (statusWord & 0x10) != 0 ? AlarmState.Alarm : AlarmState.NoAlarm;
            }

            // Control place
            success = VariableObject.GetValuesByIndex(ControlPlaceIndex, out result);

            if (success)
            {
                // Cleared before the switch, so only a control-place value of 0 leaves it true.
                // After a poll showing any other place, the next Start writes command 1 again.
                PcControl = false;

                switch (Convert.ToUInt16(result[0].UnformattedValue))
                {
                    case 3:
                        ProcessData.ControlPlace = ControlPlace.Fieldbus;
                        break;
                    case 2:
                        ProcessData.ControlPlace = ControlPlace.Panel;
                        break;
                    case 0:
                        PcControl = true;
                        ProcessData.ControlPlace = ControlPlace.Pc;
                        break;
                    case 1:
                        ProcessData.ControlPlace = ControlPlace.Io;
                        break;
                    default:
                        ProcessData.ControlPlace = ControlPlace.NotAvailable;
                        break;
                }

                // Speed is read only when the control-place read succeeded; a raw 2500 becomes
                // 25.0.
                success = VariableObject.GetValuesByIndex(SpeedReferenceIndex, out result);
                if (success)
                    ProcessData.ActualSpeedInReferenceUnits = Convert.ToDouble(result[0].UnformattedValue) / 100.0;
            }
        }
    }
}

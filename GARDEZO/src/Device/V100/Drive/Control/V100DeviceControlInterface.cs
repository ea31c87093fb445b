/*
 * Drives a motor through process data over an IHandledToolInterface. Commands are written as a
 * 4-byte control word, followed by a 4-byte speed value for Start and speed changes, and status is
 * read back as a status word plus the actual speed. The write path and the read path share the
 * _run, _pcControl and _motorStarting flags, so a read can clear the run bit that later writes
 * send. Reads come from GetStatus, or from the poll timer once KeepAlive is set true, and each
 * read updates one shared ProcessData object and raises StatusUpdatedEvent.
 */
using FaultState = GARDEZO.Core.Device.Control.FaultState;
#region

using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Control;

#endregion

namespace GARDEZO.Device.V100.Drive.Control
{
    public class V100DeviceControlInterface : IDeviceControlInterface
    {
        /// <summary>
        /// Pause passed to _currentTask.Delay between the Reset write and the NoCommand write, so
        /// the reset bit stays set for that long.
        /// </summary>
        const int SleepBeforeClearReset = 200;

        private readonly IHandledToolInterface _handledToolInterface;
        private readonly ILogger _logger;
        private readonly ITimer _pollTimer;
        private readonly ICurrentTask _currentTask;
        /// <summary>
        /// One instance is reused for every read; GetStatus returns it and the event passes it, so
        /// holders see it change on later reads.
        /// </summary>
        private readonly ProcessData _processData = new ProcessData();
        private readonly short _pollTimeMs;
        private double _speedReference;
        /// <summary>
        /// Running state from the previous read, used to spot a change from running to not running.
        /// </summary>
        private bool _motorRunning;
        /// <summary>
        /// Decides bit 0x0001 of every control word; Start sets it, Stop and CoastStop clear it,
        /// and reads clear it when the drive is not ready or stops running.
        /// </summary>
        private bool _run;
        /// <summary>
        /// Set by Start and cleared at the end of the next read, which leaves _pcControl alone
        /// while it is set.
        /// </summary>
        private bool _motorStarting;
        /// <summary>
        /// When set, every control word carries 0x0300; Start sets it, ControlOff clears it, and
        /// reads set it from the status word.
        /// </summary>
        private bool _pcControl;
        private bool _keepAlive;

        public V100DeviceControlInterface(IHandledToolInterface handledToolInterface, ILogger logger, ITimer timer, 
            ICurrentTask currentTask, short pollTimeMs = 2000)
        {
            _handledToolInterface = handledToolInterface;
            _logger = logger;
            _pollTimer = timer;
            _currentTask = currentTask;
            _pollTimeMs = pollTimeMs;
            // KeepAlive starts the timer with no first delay and a period of _pollTimeMs, so it
            // polls at once and then every _pollTimeMs while KeepAlive stays true.
            _pollTimer.Callback = TimerEvent;
        }

        /// <summary>
        /// The finalizer disposes the poll timer when the object is collected.
        /// </summary>
        ~V100DeviceControlInterface()
        {
            if (_pollTimer != null)
            {
                _pollTimer.Dispose();
            }
        }

        /// <summary>
        /// _keepAlive is cleared while the read runs and set again afterwards, also when
        /// GetProcessData throws, so later ticks still poll.
        /// </summary>
        private void TimerEvent(object obj)
        {
            // A tick that arrives while an earlier tick's read is still running finds _keepAlive
            // false and returns.
            if (!KeepAlive)
            {
                return;
            }
            try
            {
                // The field is written directly so that the property's side effects, starting the
                // timer or closing the tool interface, do not run.
                _keepAlive = false;
                GetProcessData();
                _keepAlive = true;
            }
            catch (Exception ex)
            {
                _keepAlive = true;
                _logger.Error("Failed to get process data.", ex);
            }
        }

        /// <summary>
        /// Setting true starts the poll timer at once with a period of _pollTimeMs; setting false
        /// closes the tool interface, not only the polling.
        /// </summary>
        public bool KeepAlive
        {
            get
            {
                return _keepAlive;
            }
            set
            {
                _keepAlive = value;
                if (_keepAlive)
                {
                    _pollTimer.Start(_pollTimeMs, 0);
                }
                else
                {
                    byte status;
                    // The close status is not checked; the timer is not stopped here, but later
                    // ticks return early while KeepAlive is false.
                    _handledToolInterface.CloseToolInterface(out status);
                }
            }
        }

        public event DeviceStatusUpdated StatusUpdatedEvent; 


        public double SpeedReference
        {
            get
            {
                return _speedReference;
            }
            set
            {
                // The bounds are inclusive, -100 to 100; a value outside them throws before the
                // field or the drive is touched.
                if ((value < SpeedReferenceMin) || (value > SpeedReferenceMax))
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _speedReference = value;
                // The new value is written at once with the current run and control bits; a
                // negative value sets bit 0x0002 and only its magnitude is sent.
                SetProcessData(Command.Speed);
            }
        }

        public double SpeedReferenceMin
        {
            get
            {
                return -100;
            }
        }

        public double SpeedReferenceMax
        {
            get
            {
                return 100;
            }
        }

        public string SpeedReferenceUnit
        {
            get
            {
                return "%";
            }
        }

        public void StartMotor(bool handsOn = true)
        {
            // Start also takes PC control, so its word carries 0x0300 and 0x0001, followed by the
            // speed.
            SetProcessData(Command.Start);
        }
        
        public void StopMotor(bool coastStop = false)
        {
            // Either stop is followed by a second ControlOff write inside SetProcessData.
            SetProcessData(coastStop ? Command.CoastStop : Command.Stop);
        }

        public void ResetActiveFaults()
        {
            // Bit 0x04 is set only in this one write; the NoCommand write after the pause sends
            // the same bits without it.
            SetProcessData(Command.Reset);
            _currentTask.Delay(SleepBeforeClearReset);
            SetProcessData(Command.NoCommand);       
        }

        public IProcessData GetStatus()
        {
            // Reads synchronously and raises StatusUpdatedEvent as well; it returns the shared
            // object even after a failed read, with the states set to NotAvailable.
            GetProcessData();
            return _processData;
        }

        public void BlinkLed(int timeMs)
        {
            throw new NotImplementedException("Functionality not supported by this drive type!");
        }

        public void SignalAppClosing()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the control word from the stored flags first and then applies the command: 0x0001
        /// run, 0x0002 negative speed, 0x0004 reset, 0x0008 coast stop and 0x0300 PC control.
        /// Example: Start at speed -50 with no earlier state gives 0x0001 | 0x0002 | 0x0300 =
        /// 0x0303, followed by 50 as the speed.
        /// </summary>
        private void SetProcessData(Command command)
        {
            byte dataSize = 1;
            uint controlWord = 0;
            // ControlOff and Start change _pcControl before it is used below, so their own word
            // already reflects the change.
            if (command == Command.ControlOff)
            {
                _pcControl = false;       
            }
            else if (command == Command.Start)
            {
                _pcControl = true;
            }
            if (_run)
            {
                controlWord |= 0x0001;
            }
            if (_speedReference < 0)
            {
                controlWord |= 0x0002;
            }
            if (_pcControl)
            {
                controlWord |= 0x0300;
            }
            switch (command)
            {
                case Command.Speed:
                    dataSize = 2;
                    break;
                case Command.CoastStop:
                    // Clears the run bit and sets the coast bit, so 0x0301 after a forward Start
                    // becomes 0x0308.
                    controlWord &= 0xfffffffe;
                    controlWord |= 0x08;
                    _run = false;
                    break;
                case Command.Reset:
                    controlWord |= 0x04;
                    break;
                case Command.Start:
                    dataSize = 2;
                    controlWord |= 0x0001;
                    _motorStarting = true;
                    _run = true;
                    break;
                case Command.Stop:
                    // Stop clears both the run bit and the coast bit.
                    controlWord &= 0xfffffffe;
                    controlWord &= 0xfffffff7;
                    _run = false;
                    break;
            }

            // dataSize counts 4-byte words: one for the control word alone, two when the speed
            // follows.
            var data = new byte[dataSize * 4];
            CustomBitConverter.SetBytes(data, 0, controlWord, false);

            if (dataSize > 1)
            {
                // Only the magnitude is sent; the sign travels as bit 0x0002 of the control word.
                CustomBitConverter.SetBytes(data, 4, Math.Abs(_speedReference), false, true);
            }

            byte status;
            // A failed write is only logged, and the flags above have already changed as if it had
            // succeeded.
            if (!_handledToolInterface.WriteProcessData(1, data, out status))
            {
                _logger.Error("Failed to write process data.");
            }
            else
            {
                _logger.DebugWithFormat("Sent control word: {0}, speed ref: {1}.", controlWord, _speedReference);
            }

            // After any stop a ControlOff write follows, which clears _pcControl and sends a word
            // without 0x0300. A Stop after a forward Start sends 0x0300 and then 0x0000, and the
            // recursion ends there because ControlOff is not a stop.
            if (command == Command.Stop || command == Command.CoastStop)
            {
                SetProcessData(Command.ControlOff);
            }
        }

        private void GetProcessData()
        {
            byte[] data;
            byte status;
            // Two words are requested and exactly 8 bytes are required; anything else counts as a
            // failed read.
            if (_handledToolInterface.ReadProcessData(1, 2, out data, out status) &&
                (data.Length == 8))
            {
                var statusWord = CustomBitConverter.ToUInt32(data, 0, false);
                _processData.StatusWord = statusWord;
                _processData.ActualSpeedInReferenceUnits = CustomBitConverter.ToReal4(data, 4, false);
                // Low status bits: 0x01 ready, 0x02 running, 0x04 counterclockwise, 0x08 fault,
                // 0x10 alarm.
                _processData.DeviceState = ((statusWord & 0x0001) != 0) ? DeviceState.Ready : DeviceState.NotReady;
                _processData.MotorState = ((statusWord & 0x0002) != 0) ? MotorState.Running : MotorState.NotRunning;
                _processData.MotorDirection = ((statusWord & 0x0004) != 0) ? MotorDirection.CounterClockwise : MotorDirection.Clockwise;
                _processData.FaultState = ((statusWord & 0x0008) != 0) ? FaultState.Fault : FaultState.NoFault;
                _processData.AlarmState = ((statusWord & 0x0010) != 0) ? AlarmState.Alarm : AlarmState.NoAlarm;
                var fieldBusPcControl = false;
                // The top three bits choose the control place: 4 fieldbus, 2 panel, 6 PC, 1 IO,
                // and any other value not available. Example: 0xC0030003 gives 6, so PC with bits
                // 0x10000 and 0x20000 both set, and the drive is also ready and running.
                switch ((statusWord & 0xe0000000) >> 29)
                {
                    case 4:
                        _processData.ControlPlace = ControlPlace.Fieldbus;
                        break;

                    case 2:
                        _processData.ControlPlace = ControlPlace.Panel;
                        break;

                    case 6:
                        // PC control counts as active only in the PC case and only when both
                        // 0x10000 and 0x20000 are set.
                        if ((statusWord & 0x00010000) != 0 && (statusWord & 0x00020000) != 0)
                        {
                            fieldBusPcControl = true;
                        }
                        _processData.ControlPlace = ControlPlace.Pc;
                        break;

                    case 1:
                        _processData.ControlPlace = ControlPlace.Io;
                        break;

                    default:
                        _processData.ControlPlace = ControlPlace.NotAvailable;
                        break;
                }

                // Skipped for the first read after Start, so that read cannot drop the 0x0300 bits
                // Start has just requested.
                if (!_motorStarting)
                {
                    _pcControl = fieldBusPcControl;
                }
                _logger.DebugWithFormat("Read status word: {0}, actual speed: {1}.", statusWord, _processData.ActualSpeedInReferenceUnits);
            }
            else
            {
                // StatusWord and the speed keep their last values; only the states are marked not
                // available.
                _processData.DeviceState = DeviceState.NotAvailable;
                _processData.MotorState = MotorState.NotAvailable;
                _processData.MotorDirection = MotorDirection.NotAvailable;
                _processData.FaultState = FaultState.NotAvailable;
                _processData.AlarmState = AlarmState.NotAvailable;
                _processData.ControlPlace = ControlPlace.NotAvailable;
                _logger.Error("Failed to read process data.");
            }

            // A change from running to not running clears _run, so a later speed write does not
            // set the run bit again; a failed read counts as not running.
            if (_processData.MotorState == MotorState.Running)
            {
                _motorRunning = true;
            }
            else
            {
                if (_motorRunning)
                {
                    _run = false;
                }
                _motorRunning = false;
            }

            // Any state other than Ready, including a failed read, also clears _run.
            if (_processData.DeviceState != DeviceState.Ready)
            {
                _run = false;
            }

            if (StatusUpdatedEvent != null)
            {
                // Handlers run synchronously on the thread doing the read, before _motorStarting
                // is cleared.
                StatusUpdatedEvent(_processData);
            }
            // Cleared after every read, including a failed one.
            _motorStarting = false;
        }

        /// <summary>
        /// NoCommand and ControlOff add no bits of their own; ControlOff only clears _pcControl
        /// first.
        /// </summary>
        private enum Command
        {
            NoCommand,
            Stop,
            CoastStop,
            Start,
            Speed,
            Reset,
            ControlOff,
        };
    }
}

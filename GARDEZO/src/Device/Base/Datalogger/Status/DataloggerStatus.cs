using System;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Status;

namespace GARDEZO.Device.Base.Datalogger.Status
{
    /// <summary>
    /// Represents the different status combinations a datalogger can assume.
    /// </summary>
    public class DataloggerStatus : IDataloggerStatus
    {
        /// <summary>
        /// Status word bits: bit 0 main state, bits 1-2 trigger 1, bits 3-4 trigger 2, bits 5-6
        /// buffer 1, bits 7-8 buffer 2, bit 15 error; bits 9-14 are ignored. Example: 0x8023 gives
        /// main state 1, trigger 1 state 1, buffer 1 state 1 and error set.
        /// </summary>
        public DataloggerStatus(ushort status)
        {
            MainDataLoggerState = (MainState)(status & 0x0001);
            Buffer1TriggerState = (TriggerState)((status & 0x0006) >> 1);
            Buffer2TriggerState = (TriggerState)((status & 0x0018) >> 3);
            Buffer1State = (BufferState)((status & 0x0060) >> 5);
            Buffer2State = (BufferState)((status & 0x0180) >> 7);
            if (((status & 0x8000) >> 15) == 1)
                Error = true;
            else Error = false;
        }

        /// <summary>
        /// For loggers reporting one trigger only; buffer 2 and both buffer states are marked not
        /// available.
        /// </summary>
        public DataloggerStatus(MainState mainDataLoggerState, TriggerState trigger1State, bool error)
        {
            MainDataLoggerState = mainDataLoggerState;
            Buffer1TriggerState = trigger1State;
            Buffer2TriggerState = TriggerState.NotAvailable;
            Buffer1State = BufferState.NotAvailable;
            Buffer2State = BufferState.NotAvailable;
            Error = error;
        }

        /// <summary>
        /// The main status of the logger
        /// </summary>
        public MainState MainDataLoggerState { get; private set; }
        
        /// <summary>
        /// The state of the trigger of Buffer 1
        /// </summary>
        public TriggerState Buffer1TriggerState { get; private set; }
        
        /// <summary>
        /// The state of the trigger of Buffer 2
        /// </summary>
        public TriggerState Buffer2TriggerState { get; private set; }
        
        /// <summary>
        /// The state of Buffer 1
        /// </summary>
        public BufferState Buffer1State { get; private set; }
        
        /// <summary>
        /// The state of Buffer 2
        /// </summary>
        public BufferState Buffer2State { get; }
        
        /// <summary>
        /// Indicates if an error in the datalogger occured
        /// </summary>
        public bool Error { get; private set; }

        /// <summary>
        /// Error is not included in the text.
        /// </summary>
        public override string ToString()
        {
            return "MainDataLoggerState " + MainDataLoggerState.ToString() + Environment.NewLine +
                   "Buffer1TriggerState " + Buffer1TriggerState.ToString() + Environment.NewLine +
                   "Buffer2TriggerState " + Buffer2TriggerState.ToString() + Environment.NewLine +
                   "Buffer1State " + Buffer1State.ToString() + Environment.NewLine +
                   "Buffer2State " + Buffer2State.ToString();
        }
    }
}

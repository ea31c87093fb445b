/*
 * Runs one NXP datalogger type (default or Long) by handing connection, control, settings and log
 * reads to a shared NXPDataloggerObject, and reads the status words through the cached variable
 * service. TimedEvent, overridden from the base class, adds up elapsed time and reads the status
 * once every StatusPollInterval, passing it to SignalDataloggerStatus. StartDatalogger stores the
 * connection handle that StopDatalogger and ForceTrig use later, so a successful start must come
 * before them. A log read takes trigger info from RAM or flash, parses the memory it describes
 * into signal records and then marks the download complete.
 */
using System;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Datalogger;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Device.NXP.Datalogger.Transport;
using GARDEZO.Core.Datalogger.Status;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Device.NXP.Datalogger
{
    public class NXPDataloggerService : DataloggerServiceBase
    {
        /// <summary>
        /// HMI index numbers of the firmware words. The DL_ words serve the default datalogger and
        /// the LDL_ words serve the Long datalogger; GetStatus chooses between the two status
        /// words.
        /// </summary>
        private static short DL_ControlWordIndex = -1117;
        private static short DL_SetStatusIndex = -102;
        private static short DL_StatusWordIndex = -1107;
        private static short LDL_ControlWordIndex = -5354;
        private static short LDL_StatusWordIndex = -4894;

        private readonly DataloggerType _dataloggerType;

        private readonly NXPDataloggerObject _dataLogger;

        private readonly ICachedVariableValueService _variableService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ICurrentTask _currentTask;

        /// <summary>
        /// Grows by 100 on every TimedEvent call. With the default StatusPollInterval of 1000, the
        /// counter reaches 1000 on the tenth call, and that call reads the status.
        /// </summary>
        private short _statusPollCounterMs = 0;
        /// <summary>
        /// Connection handle returned by OpenConnection. It stays 0 until StartDatalogger succeeds.
        /// </summary>
        private byte _handle = 0;
        /// <summary>
        /// Guards TimedEvent against overlapping calls while a status read is still running.
        /// </summary>
        private bool _inTimerEventAction = false;

        public NXPDataloggerService(DataloggerType dataloggerType,
            NXPDataloggerObject dataLogger,
            ICachedVariableValueService variableService,
            IReferenceFactory referenceFactory,
            ICurrentTask currentTask,
            ITimer keepAliveStatusTimer,
            ILogger logger,
            short statusPollMs = 1000)
            : base(keepAliveStatusTimer, logger)
        {
            _dataloggerType = dataloggerType;
            _dataLogger = dataLogger;

            _variableService = variableService;
            _referenceFactory = referenceFactory;
            _currentTask = currentTask;

            // StatusPollInterval is compared against _statusPollCounterMs in TimedEvent. The
            // default is 1000.
            StatusPollInterval = statusPollMs;
        }

        #region Datalogger service implementation

        public override bool IsConnected
        {
            get
            {
                return _dataLogger.IsConnected();
            }
        }

        protected override void TimedEvent(object obj)
        {
            // The counter grows before the overlap check, so calls skipped during a running read
            // still count toward the next poll.
            _statusPollCounterMs += 100;

            if (_inTimerEventAction)
            {
                return;
            }
            _inTimerEventAction = true;

            try
            {
                if (_statusPollCounterMs < StatusPollInterval)
                {
                    return;
                }
                // The counter is reset before the read, so a read that throws still waits a full
                // interval before the next try.
                _statusPollCounterMs = 0;
                IDataloggerSignalValues signalValues;
                // In the code shown, GetCurrentSignalvalues always returns true, so every poll
                // signals a status.
                if (GetCurrentSignalvalues(out signalValues))
                {
                    SignalDataloggerStatus(signalValues, _dataloggerType);
                }
            }
            finally
            {
                // Clears the guard on every exit path, including the early return and exceptions,
                // so later ticks are not blocked.
                _inTimerEventAction = false;
            }
        }

        public override bool StartDatalogger()
        {
            byte ret, handle;
            // Succeeds only when the call returns true and ret is 0; ret is a byte, so "<= 0"
            // means "== 0". The handle is kept only on success.
            if (!(_dataLogger.OpenConnection((byte)_dataloggerType, out ret, out handle) && (ret <= 0)))
            {
                return false;
            }
            _handle = handle;
            return true;
        }

        public override bool StopDatalogger()
        {
            byte retVal;
            return _dataLogger.CloseConnection(out retVal, _handle) && (retVal == 0);
        }

        public override bool ForceTrig()
        {
            byte retVal;
            return _dataLogger.SendControlCommand(_handle, 6, 0, out retVal) && (retVal == 0);
        }

        public override bool GetDataloggerSettings(out IDataloggerSettings settings)
        {
            return _dataLogger.GetDataloggerSettings(out settings, _dataloggerType);
        }

        public override bool SetDataloggerSettings(IDataloggerSettings settings)
        {
            return _dataLogger.SetDataloggerSettings(settings, _dataloggerType);
        }

        //access datalogger info
        public override bool GetNewestDataloggerLogData(out IDataloggerLoggedData logdata)
        {
            NXPDataloggerTriggInfoStruct? infoData;

            //Priotirize the non-flash data first if no info was found 
            if ((_dataLogger.ReadTriggInfo(false, out infoData, _dataloggerType) != 0) &&
                (_dataLogger.ReadTriggInfo(true, out infoData, _dataloggerType) != 0))
            {
                logdata = null;
                return false;
            }
            // Reaching this line means one read returned 0, so infoData holds that read's result.
            return GetDataloggerLogData(infoData.Value, out logdata);
        }

        public override bool GetDataloggerLogData(out IDataloggerLoggedData logdata, bool fromFlash = true, int history = 0)
        {
            NXPDataloggerTriggInfoStruct? infoData;
            // The history argument only reaches the flash read and selects older entries there. A
            // RAM read always uses the default.
            if ((fromFlash ? (_dataLogger.ReadTriggInfo(true, out infoData, _dataloggerType, history) != 0) : (_dataLogger.ReadTriggInfo(false, out infoData, _dataloggerType) != 0)))
            {
                logdata = null;
                return false;
            }

            return GetDataloggerLogData(infoData.Value, out logdata);
        }

        /// <summary>
        /// Settings are read first because their signal definitions label each parsed column. If
        /// they can't be read, no memory is read. The method returns the result of
        /// SetDownloadStatusComplete, so logdata is filled even when that call fails.
        /// </summary>
        bool GetDataloggerLogData(NXPDataloggerTriggInfoStruct info, out IDataloggerLoggedData logdata)
        {
            IDataloggerSettings settings;
            if (!GetDataloggerSettings(out settings))
            {
                logdata = null;
                return false;
            }

            var data = _dataLogger.ReadMemFromInfo(info);

            var Signals = NXPDataloggerObject.ParseSignals(info, data, _dataloggerType);


            var signalData = new NXPDataloggerSignalLoggedData(settings.Signals, Signals, data);

            logdata = new NXPDataloggerLoggedData(settings, signalData, null, info, Signals);
            return _dataLogger.SetDownloadStatusComplete(_dataloggerType);
        }

        // Access signal values
        public override bool GetCurrentSignalvalues(out IDataloggerSignalValues statusAndValues)
        {
            var drverror = false;
            // The status is read fresh from the device. MemoryError sets the driver-error flag.
            // The main state is Running only for WaitingTrig; every other status, including
            // PostTrig, is reported as Idle.
            var dataloggerStatus = GetStatus();
            if (dataloggerStatus == Core.Datalogger.DataloggerStatus.MemoryError)
            {
                drverror = true;
            }
            var mainState = dataloggerStatus == Core.Datalogger.DataloggerStatus.WaitingTrig ? MainState.Running : MainState.Idle;

            var trigState = DataloggerStatusToTriggerState(dataloggerStatus);

            var status = new GARDEZO.Device.Base.Datalogger.Status.DataloggerStatus(mainState, trigState, drverror);
            statusAndValues = new GARDEZO.Device.Base.Datalogger.Status.DataloggerSignalValues(status);
            return true;
        }

        /// <summary>
        /// Both TriggedIncomplete and Trigged map to Trigged. The four error statuses map to Error.
        /// Any unlisted status, such as NotAvailable, gives NotAvailable.
        /// </summary>
        private TriggerState DataloggerStatusToTriggerState(DataloggerStatus dataloggerStatus)
        {
            switch (dataloggerStatus)
            {
                case Core.Datalogger.DataloggerStatus.PostTrig:
                    return TriggerState.PostTrigging;
                case Core.Datalogger.DataloggerStatus.Trigged:
                case Core.Datalogger.DataloggerStatus.TriggedIncomplete:
                    return TriggerState.Trigged;
                case Core.Datalogger.DataloggerStatus.WaitingTrig:
                    return TriggerState.Running;
                case Core.Datalogger.DataloggerStatus.Idle:
                    return TriggerState.Idle;
                case Core.Datalogger.DataloggerStatus.Erasing:
                    return TriggerState.Erasing;
                case Core.Datalogger.DataloggerStatus.MemoryError:
                case Core.Datalogger.DataloggerStatus.FlashError:
                case Core.Datalogger.DataloggerStatus.SignalError:
                case Core.Datalogger.DataloggerStatus.SettingError:
                    return TriggerState.Error;
                default:
                    // no mapping to other enumeration
                    return TriggerState.NotAvailable;
            }
        }

        /// <summary>
        /// Values of the set-status word. RestoreFactoryDefaults waits for 1 (SuccessfullySet)
        /// after asking for a factory reset.
        /// </summary>
        enum DL_SetStatus
        {
            NoSetRequest = 0,
            SuccessfullySet = 1,
            ErrorInSignalDefinition = -1,
            ErrorInTriggerSignalDefinition = -2,
            TriggerValueError = -3,
            CouldntStoreSettings = -4,
            UnknownError = -5
        }

        #endregion

        #region Other functions

        #region Interface IDataloggerHandling

        /// <summary>
        /// The set-status word is cleared to 0 first so that a 1 left over from an earlier request
        /// can't be taken as completion. Next, bit 0x20 is set in the control word. Finally, the
        /// set-status word is polled up to 100 times, 10 ms apart (about one second plus read
        /// time). The method returns false if a write fails or the wait runs out.
        /// </summary>
        public override bool RestoreFactoryDefaults()
        {
            if (_dataloggerType == DataloggerType.NXLong)
            {
                throw new NotSupportedException("Factory resetting is not supported on Long datalogger");
            }
            else
            {
                IReference controlReference = _referenceFactory.CreateHmiIndexReference(DL_ControlWordIndex);
                IReference statusRefence = _referenceFactory.CreateHmiIndexReference(DL_SetStatusIndex);

                var statusValue = _variableService.GetVariableValue(statusRefence);
                
                statusValue.Value.ValueAsDouble = 0;
                if (!_dataLogger.SetFirmwareVariable(statusRefence, statusValue.Value))
                {
                    return false;
                }
                var controlValue = _variableService.GetVariableValue(controlReference);
                // The cast keeps only the low byte of the current control value before 0x20 is
                // ORed in. For example, 3 becomes 0x23, which is 35.
                int retVal = ((byte)controlValue.Value.ValueAsDouble) | 0x20;
                controlValue.Value.ValueAsDouble = retVal;
                if (!_dataLogger.SetFirmwareVariable(controlReference, controlValue.Value))
                {
                    return false;
                }
                for (int i = 0; i < 100; i++)
                {
                    _currentTask.Delay(10);
                    // Evicting the cached value makes GetVariableValue read the word from the
                    // device again, so a change made by the firmware is seen.
                    _variableService.RemoveVariableValueFromCache(statusRefence);
                    statusValue = _variableService.GetVariableValue(statusRefence);
                    if (statusValue.Ok && (int)statusValue.Value.ValueAsDouble == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool ResetSettings()
        {
            return _dataLogger.ReloadDatalogger(_dataloggerType);
        }

        #endregion

        /// <summary>
        /// A Long datalogger that the device doesn't support reports NotAvailable without reading
        /// the device. NXDefault uses the DL_ status word and every other type uses the LDL_ word.
        /// The double is cast straight to DataloggerStatus, so the word's numbers must match that
        /// enum.
        /// </summary>
        private DataloggerStatus GetStatus()
        {
            if (_dataloggerType == DataloggerType.NXLong && !_dataLogger.IsLongDataloggerSupported)
            {
                 return Core.Datalogger.DataloggerStatus.NotAvailable;
            }

            var statusWord = _dataloggerType == DataloggerType.NXDefault ? DL_StatusWordIndex : LDL_StatusWordIndex;

            IReference controlReference = _referenceFactory.CreateHmiIndexReference(statusWord);

            _variableService.RemoveVariableValueFromCache(controlReference);

            return (DataloggerStatus) _variableService.GetVariableValue(controlReference).Value.ValueAsDouble;
        }

        #endregion
    }
}

/*
 * Controls a VLT unit over DDCP: it sends key presses for start, stop and reset, writes the speed
 * reference, and blinks the LED. It also builds process-data snapshots from the speed values and
 * the key status bits. Speeds travel as integers scaled by 1000. Limits and the reference unit are
 * read as parameters, and the branch used depends on a cached check of the drive type value for
 * "30". A timer callback raises StatusUpdatedEvent while KeepAlive is true. GetStatus also
 * refreshes the cached speed reference that the SpeedReference getter returns.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Control;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Control;
using GARDEZO.Device.VLT.Common.Drive.Control;

namespace GARDEZO.Device.VLT.DDCP.Drive.Control
{
    public class VLTDDCPDeviceControlInterface : VLTDeviceControlInterfaceBase
    {
        /// <summary>
        /// Scale between the drive's integer speed values and doubles: 25000 on the wire is 25.0.
        /// </summary>
        private const int SpeedReferenceFactor = 1000;

        /// <summary>
        /// Parameter whose value is compared with MotorUnitTypeHz to choose between the Hz and RPM
        /// limit parameters.
        /// </summary>
        private const int MotorSpeedUnitId = 2;
        private const int MotorUnitTypeHz = 1;
        private const int MotorUnitTypeRpm = 2;
        private const int FcTypeId = 1540;
        /// <summary>
        /// Parameter numbers used for the limits and unit when the drive type contains "30".
        /// </summary>
        private const int ReferenceRangeId = 300;
        private const int ReferenceUnitId = 301;
        private const int ReferenceMinimumId = 302;
        private const int ReferenceMaximumId = 303;
        /// <summary>
        /// Low and high speed limits used on other drive types; the Hz variants are divided by 10
        /// when read.
        /// </summary>
        private const int MotorSpeedLowLimitRpmId = 411;
        private const int MotorSpeedLowLimitHzId = 412;
        private const int MotorSpeedHighLimitRpmId = 413;
        private const int MotorSpeedHighLimitHzId = 414;

        private readonly ICachedVariableValueService _cachedVariableValueService;

        private readonly IDDCPDriveControlService _ddcpDriveControlService;
        private readonly IDDCPAlarmService _alarmService;
        private readonly ICurrentTask _task;
        private readonly IReferenceFactory _referenceFactory;

        public override event DeviceStatusUpdated StatusUpdatedEvent;

        public VLTDDCPDeviceControlInterface(
            IDDCPDriveControlService ddcpDriveControlService
            , IVariableValueService variableValueService
            , ICachedVariableValueService cachedVariableValueService
            , IDataModelService dataModelService
            , IDDCPAlarmService alarmService
            , ICurrentTask task
            , IReferenceFactory referenceFactory
            , ILogger logger)
            : base(variableValueService, dataModelService, logger)
        {
            _task = task;
            _cachedVariableValueService = cachedVariableValueService;
            _ddcpDriveControlService = ddcpDriveControlService;
            _alarmService = alarmService;
            _referenceFactory = referenceFactory;
        }

        /// <summary>
        /// Timer event that fetches the status of the drive and signals that a new status
        /// can be read
        /// </summary>
        private void TimerEvent(object obj)
        {
            // Ticks do nothing while KeepAlive is false, whether it was cleared from outside or by
            // a tick still running below.
            if (!KeepAlive)
            {
                return;
            }

            try
            {
                // Cleared while the status is fetched and the event raised, so a tick arriving
                // meanwhile returns early at the check above.
                _keepAlive = false;

                // GetStatus is called only when a handler is attached, so without a subscriber the
                // drive is not polled.
                if (StatusUpdatedEvent != null)
                {
                    StatusUpdatedEvent(GetStatus());
                }

                // When GetStatus throws, the flag is set again in the handler below so later
                // ticks still run.
                _keepAlive = true;
            }
            catch (Exception exception)
            {
                _keepAlive = true;
                Logger.Error("Failed to get process data.", exception);
            }
        }


        /// <summary>
        /// Null until first read; after that, the answer is reused for the lifetime of this object.
        /// </summary>
        private bool? _is30X;
        private bool Is30X
        {
            get
            {
                
                if (_is30X != null)
                {
                    return (bool)_is30X;
                }

                // A failed read, or a string not containing "30", caches false, so later getters
                // take the non-30X branches without asking again.
                var reference = _referenceFactory.CreateDdcpReference(FcTypeId);
                var response = VariableValueService.GetVariableValue(reference);
                
                if (response.Ok && response.Value.ValueAsString.Contains("30"))
                {
                    _is30X = true;
                    return true;
                }

                _is30X = false;
                return false;
            }
        }
        
        private bool _keepAlive;
        public override bool KeepAlive
        {
            get
            {
                return _keepAlive;
            }
            set
            {
                _keepAlive = value;
            }
        }


        public override void SignalAppClosing()
        {
            _ddcpDriveControlService.SendCloseConnectionIndication();
        }

        private double? _speedReference;
        public override double SpeedReference
        {
            get
            {
                // GetStatus sets _speedReference as a side effect. The first read therefore polls
                // the drive, and later reads return the cached value until the next poll or set.
                if (!_speedReference.HasValue)
                {
                    GetStatus();
                }

                if (!_speedReference.HasValue)
                {
                    return 0;
                }

                return (double)_speedReference;
            }
            set
            {
                // The cache is updated before sending, so the getter returns the new value without
                // polling. The value is scaled and truncated: 12.3456 becomes 12345.
                _speedReference = value;

                _ddcpDriveControlService.SetSpeedReference((int)(value * SpeedReferenceFactor));
                Logger.DebugWithFormat("Speed reference set to {0}", value);
            }
        }

        public override double SpeedReferenceMin 
        {
            get 
            {
                if (Is30X)
                {
                    var response = VariableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(ReferenceRangeId));
                    // On 30X drives, a reference range of 0 or a failed range read uses the
                    // reference minimum. Any other range value returns the negated reference
                    // maximum, so a maximum of 50000 yields -50.0.
                    if (!response.Ok || Convert.ToInt32(response.Value.ValueAsDouble) == 0)
                    {
                        var response2 = VariableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(ReferenceMinimumId));
                        if (!response2.Ok)
                        {
                            return 0;
                        }

                        return response2.Value.ValueAsDouble / SpeedReferenceFactor;
                    }
                    else
                    {
                        var response2 = VariableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(ReferenceMaximumId));
                        if (!response2.Ok)
                        {
                            return 0;
                        }

                        return (response2.Value.ValueAsDouble / SpeedReferenceFactor) * -1;
                    }
                }

                // Reads the unit and both low limits in one call. Results are used by position, so
                // the list order (unit, Hz, RPM) must stay as built.
                var response3 = VariableValueService.GetVariableValues(new List<IReference> { _referenceFactory.CreateDdcpReference(MotorSpeedUnitId), _referenceFactory.CreateDdcpReference(MotorSpeedLowLimitHzId), _referenceFactory.CreateDdcpReference(MotorSpeedLowLimitRpmId) });
                if (!response3.Ok)
                {
                    return 0;
                }

                // Only unit value 1 selects the Hz limit, divided by 10 (123 gives 12.3); any
                // other unit value returns the RPM limit as read.
                if (Convert.ToInt32(response3.Value[0].ValueAsDouble) == MotorUnitTypeHz)
                {
                     return response3.Value[1].ValueAsDouble / 10;
                }

                return response3.Value[2].ValueAsDouble;
            }
        }

        /// <summary>
        /// Mirrors SpeedReferenceMin. 30X drives return the reference maximum divided by 1000.
        /// Others pick the high limit in Hz (divided by 10) or RPM by the unit parameter. Any
        /// failed read returns 0.
        /// </summary>
        public override double SpeedReferenceMax
        {
            get 
            {
                if (Is30X)
                {
                    var response = VariableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(ReferenceMaximumId));
                    if (!response.Ok)
                    {
                        return 0;
                    }

                    return response.Value.ValueAsDouble / SpeedReferenceFactor;
                }

                var response2 = VariableValueService.GetVariableValues(new List<IReference> { _referenceFactory.CreateDdcpReference(MotorSpeedUnitId), _referenceFactory.CreateDdcpReference(MotorSpeedHighLimitHzId), _referenceFactory.CreateDdcpReference(MotorSpeedHighLimitRpmId) });
                if (!response2.Ok)
                {
                    return 0;
                }

                if (Convert.ToInt32(response2.Value[0].ValueAsDouble) == MotorUnitTypeHz)
                {
                    return response2.Value[1].ValueAsDouble / 10;
                }

                return response2.Value[2].ValueAsDouble;
            }
        }
        public override string SpeedReferenceUnit 
        {
            get
            {
                // On non-30X drives, a successful read gives Hz for unit value 1 and RPM
                // otherwise. A failed read falls through to the menu item path, which 30X drives
                // always use.
                if (!Is30X)
                {
                    var response = VariableValueService.GetVariableValue(_referenceFactory.CreateDdcpReference(MotorSpeedUnitId));
                    if (response.Ok)
                    {
                        if (Convert.ToInt32(response.Value.ValueAsDouble) == MotorUnitTypeHz)
                        {
                            return "Hz";
                        }

                        return "RPM";
                    }
                }

                var menyteItems = DataModelService.GetMenuItems(new List<IReference> { _referenceFactory.CreateDdcpReference(ReferenceUnitId) });
                if (menyteItems.Count > 0 && menyteItems[0] != null)
                {
                    // The unit parameter's cache entry is removed before the menu item formats its
                    // value; null is returned when no menu item comes back.
                    _cachedVariableValueService.RemoveVariableValueFromCache(menyteItems[0].Reference);
                    return menyteItems[0].GetFormattedValue(MenuItemProperty.Value);
                }

                return null;
            }
        }

        public override void StartMotor(bool handsOn = true)
        {
            if (handsOn)
            {
                Logger.DebugWithFormat("Hands On mode set.");
            }

            // Hands-on sends the hand key and otherwise the auto key; only the hand case is
            // logged.
            _ddcpDriveControlService.SendKeyboadPress(handsOn ? Keys.HandOnKeyboardBit : Keys.AutoOnKeyboardBit);
        }

        public override void StopMotor(bool coastStop = false)
        {
            Logger.DebugWithFormat("Off mode set.");

            _ddcpDriveControlService.SendKeyboadPress(Keys.OffKeyboardBit);
        }

        public override void ResetActiveFaults()
        {
            _ddcpDriveControlService.SendKeyboadPress(Keys.ResetKeyboardBit);
        }

        /// <summary>
        /// blinks the info LED during a specific time.
        /// </summary>
        public override void BlinkLed(int timeMs)
        {
            // Winking is stopped only after a successful start. A failed start skips the delay,
            // and a failed stop is only logged.
            if (_ddcpDriveControlService.StartWinking())
            {
                _task.Delay(timeMs);

                if (!_ddcpDriveControlService.StopWinking())
                {
                    Logger.ErrorWithFormat("Failed to stop winking!");
                }
            }
            else
            {
                Logger.ErrorWithFormat("Failed to start winking!");
            }
        }

        public override IProcessData GetStatus()
        {
            int speedReference;
            int actualSpeed;
            // Both values arrive scaled by 1000; a reference of 25000 becomes 25.0 and is cached
            // for the SpeedReference getter.
            _ddcpDriveControlService.GetSpeedReference(out speedReference, out actualSpeed);

            // Any state other than MotorRotatingClockwise is reported as counter-clockwise.
            var clockwise = _alarmService.GetActiveAlarms().MotorRotatingClockwise;

            _speedReference = speedReference / (double)SpeedReferenceFactor;
            Logger.DebugWithFormat("Speed:{0}, reference:{1}", actualSpeed / (double)SpeedReferenceFactor, _speedReference);

            // The NoKeyPressed code is sent to obtain the key status flags used for the LED and
            // reference checks below.
            var keyStatus = _ddcpDriveControlService.SendKeyboadPress(Keys.NoKeyPressed);

            var controlPlace = ControlPlace.NotAvailable;

            ControlState controlState;
            // The hand LED wins over the auto LED, and with neither lit the state is Off. The
            // motor is reported running for any state other than Off.
            if ((keyStatus & KeyPressStatus.HandLedOn) != 0)
            {
                controlState = ControlState.HandOn;
            }
            else if ((keyStatus & KeyPressStatus.AutoLedOn) != 0)
            {
                controlState = ControlState.AutoOn;
            }
            else
            {
                controlState = ControlState.Off;
            }

            // Local reference takes precedence. Otherwise, a lit auto LED means remote, and with
            // neither flag the place stays NotAvailable.
            if ((keyStatus & KeyPressStatus.LocalRefActive) != 0)
            {
                controlPlace = ControlPlace.Local;
            }
            else if ((keyStatus & KeyPressStatus.AutoLedOn) != 0)
            {
                controlPlace = ControlPlace.Remote;
            }

            return new ProcessData
            {
                ActualSpeedInReferenceUnits = actualSpeed / (double)SpeedReferenceFactor,
                MotorDirection = clockwise ? MotorDirection.Clockwise : MotorDirection.CounterClockwise,
                MotorState = controlState != ControlState.Off ? MotorState.Running : MotorState.NotRunning,
                ControlState = controlState,
                ControlPlace = controlPlace
            };
        }
    }
}

/*
 * Builds NXP datalogger services and the signal, trigger, config and settings objects they work
 * with. Every service it creates shares one NXPDataloggerObject, variable service, reference
 * factory, task and logger, and each service gets a new timer. Create and CreateSettings accept
 * only NXDefault and NXLong and throw NotSupportedException for any other type.
 */
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Datalogger.Settings;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Variable;
using GARDEZO.Device.NXP.Datalogger.Transport;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Common.Logger;
using System;
using System.Collections.Generic;

namespace GARDEZO.Device.NXP.Datalogger
{
    public class NXPDataloggerServiceFactory : IDataloggerServiceFactory, IDataloggerTriggerFactory, IDataloggerSignalFactory, IDataloggerConfigFactory, IDataloggerSettingsFactory
    {
        private readonly NXPDataloggerObject _dataloggerObject;

        private readonly ICachedVariableValueService _variableService;

        private readonly IReferenceFactory _referenceFactory;

        private readonly ICurrentTask _currentTask;

        private readonly ITimerFactory _timerFactory;

        private readonly ILogger _logger;

        public NXPDataloggerServiceFactory(NXPDataloggerObject dataloggerObject,
            ICachedVariableValueService variableService,
            IReferenceFactory referenceFactory,
            ICurrentTask currentTask,
            ITimerFactory timerFactory,
            ILogger logger)
        {
            _dataloggerObject = dataloggerObject;
            _variableService = variableService;
            _referenceFactory = referenceFactory;
            _currentTask = currentTask;
            _timerFactory = timerFactory;
            _logger = logger;
        }

        /// <summary>
        /// Each call makes a new timer and a new service. No poll interval is passed, so the
        /// service uses its default of 1000.
        /// </summary>
        public IDataloggerService Create(DataloggerType dataloggerType)
        {
            if (!IsSupportedDataloggerType(dataloggerType))
            {
                throw new NotSupportedException(string.Format("Datalogger type {0} is not supported on NX", dataloggerType.ToString()));
            }

            return new NXPDataloggerService(
                dataloggerType,
                _dataloggerObject,
                _variableService,
                _referenceFactory,
                _currentTask,
                _timerFactory.Create(),
                _logger);
        }

        #region Interface IDataloggerSignalFactory

        /// <summary>
        /// Converts the short index into an HMI index reference for the signal.
        /// </summary>
        public IDataloggerSignal CreateSignal(uint dataType, short index, bool isReadOnlyParameter = false)
        {
            return new NXPDataLoggerSignal(dataType, _referenceFactory.CreateHmiIndexReference(index), isReadOnlyParameter);
        }

        /// <summary>
        /// Returns null for a null reference, an index of 0, or a value that can't be read. The
        /// current value is read only to learn the data type. The signal is then rebuilt from
        /// reference.Index through CreateHmiIndexReference rather than from the given reference
        /// object.
        /// </summary>
        public IDataloggerSignal CreateSignal(IReference reference, bool isReadOnlyParameter = false)
        {
            if (reference == null || reference.Index == 0)
            {
                return null;
            }

            var signalValue = _variableService.GetVariableValue(reference);

            if (signalValue.Ok)
            {
                return CreateSignal(signalValue.Value.DataType, reference.Index, isReadOnlyParameter);
            }
            return null;
        }

        #endregion

        #region Interface IDataloggerTriggerFactory

        public Core.Datalogger.Trigger.IDataloggerTrigger CreateTrigger(
            IDataloggerSignal signal,
            OperatorType operatorType,
            string referenceValue1,
            bool isBitmaskOperation = false,
            bool trigOnFault = false,
            int faultSignalId = 0,
            string referenceValue2 = ""
            )
        {
            // int.TryParse leaves 0 when parsing fails, so "abc" or "12.5" become a reference
            // value of 0. A null signal gives a null reference, data type 0 and a non-read-only
            // trigger.
            var referenceValue = 0;
            int.TryParse(referenceValue1, out referenceValue);
            return new NXPFactoryDataloggerTrigger(signal?.Reference, (ushort)(signal?.DataType ?? 0), signal?.IsReadOnlyParameter ?? false, referenceValue, operatorType, isBitmaskOperation, trigOnFault);
        }

        #endregion

        #region Interface IDataloggerConfigFactory

        public IDataloggerConfig CreateConfig(ushort sampleRate, byte triggerPosition, TriggerMode triggerMode, OverWriteType overWrite = OverWriteType.Yes, MemoryType memoryType = MemoryType.Flash, SettingsStored settingsStored = SettingsStored.Stored, byte logLength = 0)
        {
            // The arguments are passed in a different order from the one in which they arrive:
            // logLength goes third, before triggerMode.
            return new NXPFactoryDataloggerConfig(sampleRate, triggerPosition, logLength, triggerMode, settingsStored);
        }

        #endregion

        #region Interface IDataloggerSettingsFactory

        /// <summary>
        /// The type is checked here as well as in Create, so settings for an unsupported type are
        /// never built.
        /// </summary>
        public IDataloggerSettings CreateSettings(IList<IDataloggerSignal> signals, IDataloggerTrigger trigger,
            IDataloggerConfig config, DataloggerType type = DataloggerType.NXDefault)
        {
            if (!IsSupportedDataloggerType(type))
            {
                throw new NotSupportedException(string.Format("Datalogger type {0} is not supported on NX", type.ToString()));
            }

            return new NXPDataloggerSettings(type, signals, trigger, config);
        }

        #endregion

        #region Other functions

        private bool IsSupportedDataloggerType(DataloggerType dataloggerType)
        {
            return dataloggerType == DataloggerType.NXDefault || dataloggerType == DataloggerType.NXLong;
        }

        #endregion
    }
}

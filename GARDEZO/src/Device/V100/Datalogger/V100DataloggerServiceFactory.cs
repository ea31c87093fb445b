/*
 * Builds V100 datalogger services and the signals, triggers, configs and settings they work with,
 * sharing one device object, file system, timer factory, reference factory, variable cache and
 * logger. Each service receives a timer from the timer factory and this factory as its
 * IV100LogicalOperationFactory. Triggers are built from a signal and an operator via
 * CreateLogicalOperation, which splits range operators into two comparisons. Only the V100Primary
 * and V100Secondary types are accepted; index-based signals and reference-based triggers throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Datalogger.Settings;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Device.Base.Datalogger.Trigger;
using GARDEZO.Device.V100.Datalogger.Trigger;

namespace GARDEZO.Device.V100.Datalogger
{
    public class V100DataloggerServiceFactory : IDataloggerServiceFactory,
        IDataloggerTriggerFactory, 
        IDataloggerSignalFactory,
        IDataloggerConfigFactory,
        IDataloggerSettingsFactory,
        IV100LogicalOperationFactory
    {
        private readonly IDataloggerObject _dataloggerObject;
        private readonly IFileSystemService _fileSystemService;
        private readonly ITimerFactory _timerFactory;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly ILogger _logger;

        public V100DataloggerServiceFactory(IDataloggerObject dataloggerObject, IFileSystemService fileSystemService, 
            ITimerFactory timerFactory, IReferenceFactory referenceFactory, ICachedVariableValueService cachedVariableValueService, ILogger logger)
        {
            _dataloggerObject = dataloggerObject;
            _fileSystemService = fileSystemService;
            _timerFactory = timerFactory;
            _referenceFactory = referenceFactory;
            _cachedVariableValueService = cachedVariableValueService;
            _logger = logger;
        }
        
        /// <summary>
        /// Throws for any type other than V100Primary or V100Secondary; otherwise it calls
        /// _timerFactory.Create() once for each service it builds.
        /// </summary>
        public IDataloggerService Create(DataloggerType dataloggerType)
        {
            if (IsSupportedDataloggerType(dataloggerType) == false)
            {
                throw new NotSupportedException(string.Format("Datalogger type {0} is not supported on V100", dataloggerType.ToString()));
            }
            
            return new V100DataloggerService(_dataloggerObject, _fileSystemService, dataloggerType,
                                _timerFactory.Create(), this, _referenceFactory, _cachedVariableValueService, _logger);
        }

        public IDataloggerSignal CreateSignal(uint dataType, short index, bool isReadOnlyParameter = false)
        {
            throw new NotSupportedException("Not supported on V100");
        }

        /// <summary>
        /// Resolves the reference to a cached variable to learn its data type. Name references are
        /// first looked up as a device reference by name and return null if not found. MTR and ID
        /// references are read directly. Any other reference type, or a failed cache read, returns
        /// null. The signal gets an empty comment.
        /// </summary>
        public IDataloggerSignal CreateSignal(IReference reference, bool isReadOnlyParameter = false)
        {
            IServiceReturn<IVariableValue> variable = null;
            SignalCategoryType category = SignalCategoryType.VariableName;
            if (reference.ReferenceType == typeof(INameReference))
            {
                var typedref = _cachedVariableValueService.FindVariableReference(new DeviceReferenceWithName(reference.Name));
                
                if (typedref.Ok == false)
                    return null;

                variable = _cachedVariableValueService.GetCachedVariableValue(typedref.Value);
                category = SignalCategoryType.VariableName;
            }
            else if (reference.ReferenceType == typeof(IMtrReference))
            {
                variable = _cachedVariableValueService.GetCachedVariableValue(reference); ;
                category = SignalCategoryType.MTR;
            }
            else if (reference.ReferenceType == typeof(IIdReference))
            {
                variable = _cachedVariableValueService.GetCachedVariableValue(reference);
                category = SignalCategoryType.ID;
            }

            if (variable != null && variable.Ok)
            {
                return CreateSignal(variable.Value.DataType, reference, category, "");
            }

            return null;
        }

        public IDataloggerSignal CreateSignal(uint datatype, IReference reference, SignalCategoryType category, string comment)
        {
            // A null reference name becomes an empty signal name.
            return new DataloggerSignalBase(datatype, reference.Name ?? "", reference, category, comment);
        }

        public IDataloggerTrigger CreateTrigger(IReference triggerReference, int triggerReferenceValue,
            OperatorType operatorType, bool isBitmaskOperation,
            bool triggerIsReadOnlyParameter = false)
        {
            throw new NotSupportedException("Not supported on V100");
        }

        public IDataloggerConfig CreateConfig(ushort sampleRate, byte triggerPosition, TriggerMode triggerMode, OverWriteType overWrite = OverWriteType.Yes, MemoryType memoryType = MemoryType.Flash, SettingsStored settingsStored = SettingsStored.Stored, byte logLength = 0)
        {
            // Only sample rate, trigger position, mode, overwrite and memory type reach the
            // config; its operator type stays null.
            return new V100DataloggerConfig(sampleRate, triggerPosition, triggerMode, overWrite, memoryType);
        }

        public IDataloggerTrigger CreateTrigger(IDataloggerSignal signal, OperatorType operatorType, string referenceValue1, bool isBitmaskOperation = false, bool trigOnFault = false, int faultSignalId = 0, string referenceValue2 = "")
        {
            // A null signal counts as data type 0, and values are marked as in visual format only
            // when the data type is 10. The bitmask passed on is empty, so the bitmask check in
            // ParseRelationOperations does not throw on this path.
            uint datatype = signal?.DataType ?? 0;
            var logicalOperator = CreateLogicalOperation(signal, referenceValue1, referenceValue2, datatype == 10,
                 operatorType, string.Empty, trigOnFault, faultSignalId);

            return new V100DataloggerTrigger(signal, logicalOperator);
        }

        public ILogicalOperation CreateLogicalOperation(IDataloggerSignal signal, string value1, string value2, bool valuesInVisualFormat, OperatorType operatorType, string bitmask, bool trigOnFault, int faultSignal = 0)
        {
            IList<IRelationalOperation> relationals;
            // Wraps the comparisons and the operator joining them, both produced by
            // ParseRelationOperations.
            return new DataloggerLogicalOperation(ParseRelationOperations(value1, value2, valuesInVisualFormat, operatorType, bitmask, out relationals, signal?.DataType ?? 0, trigOnFault, faultSignal, false), relationals);
        }
        
        /// <summary>
        /// Each range operator becomes two comparisons: GreaterThanOneOrLessThanTwo gives value1
        /// greater-than OR value2 less-than, and LessThanOneAndGreaterThanTwo gives value1
        /// less-than AND value2 greater-than. Any other operator yields one comparison on value1,
        /// skipped when value1 is empty, plus an Off operation when trigOnFault is set, joined with
        /// Or. With neither a value nor trigOnFault the list is empty.
        /// </summary>
        private LogicalOperator ParseRelationOperations(string c1, string c2, bool valuesInVisualFormat, OperatorType operatorType, string bitmask,
            out IList<IRelationalOperation> relationOperations, uint datatype, bool trigOnFault, int faultSignal, bool isLittleEndian = false)
        {
            // Firmware handles Operation types > < for strings and raw numbers the same way. Thus there is no need to handle the visualization of the values
            LogicalOperator operation = LogicalOperator.Or;
            relationOperations = new List<IRelationalOperation>();
            if (operatorType == OperatorType.GreaterThanOneOrLessThanTwo || operatorType == OperatorType.LessThanOneAndGreaterThanTwo)
            {
                if (operatorType == OperatorType.GreaterThanOneOrLessThanTwo)
                {
                    relationOperations.Add(new DataloggerRelationalOperation(c1, valuesInVisualFormat, datatype, OperatorType.GreaterThan, false));
                    relationOperations.Add(new DataloggerRelationalOperation(c2, valuesInVisualFormat, datatype, OperatorType.LessThan, false));
                    // The default value is or. So there is no need for intialization
                } 
                else if (operatorType == OperatorType.LessThanOneAndGreaterThanTwo)
                {
                    operation = LogicalOperator.And;
                    relationOperations.Add(new DataloggerRelationalOperation(c1, valuesInVisualFormat, datatype, OperatorType.LessThan, false));
                    relationOperations.Add(new DataloggerRelationalOperation(c2, valuesInVisualFormat, datatype, OperatorType.GreaterThan, false));
                }
            }
            else
            {
                // The bitmask is checked only for single operators; the range operators ignore it
                // and trigOnFault.
                if (string.IsNullOrEmpty(bitmask) == false)
                    throw new NotImplementedException("Bitmask setting not implemented");

                if (string.IsNullOrEmpty(c1) == false)
                    relationOperations.Add(new DataloggerRelationalOperation(c1, valuesInVisualFormat, datatype, operatorType, false));

                if (trigOnFault)
                    relationOperations.Add(new DataloggerRelationalOperation(faultSignal.ToString(), false, 0, OperatorType.Off, false, true));
            }

            return operation;
        }

        public IDataloggerSettings CreateSettings(IList<IDataloggerSignal> signals, IDataloggerTrigger trigger, IDataloggerConfig config, DataloggerType type)
        {
            // The datalogger type argument does not affect the result; settings come from the
            // signals, trigger and config alone.
            return new V100FactoryDataloggerSettings(signals, trigger, config);
        }

        private bool IsSupportedDataloggerType(DataloggerType dataloggerType)
        {
            return (dataloggerType == DataloggerType.V100Primary || dataloggerType == DataloggerType.V100Secondary  );
        }
    }
}

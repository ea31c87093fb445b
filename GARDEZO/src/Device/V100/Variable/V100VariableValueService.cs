/*
 * Reads and writes device variables, routing each reference by type: IPMVReference goes to the
 * power unit object, anything else to the data access object. GetVariableValues splits a mixed
 * request into the two groups while remembering each reference's position, reads power unit values
 * one at a time and memory values in batches of up to MaxMtrsToMessage, retrying a failed batch
 * one reference at a time, then writes results back in request order. Failed reads leave null in
 * their slot and set Ok false with the error of the latest failure. CreateVariableValue wraps raw
 * bytes in a formatted or plain value class by data type.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.V100.Transport;
using GARDEZO.Device.V100.Variable.Formatting;

namespace GARDEZO.Device.V100.Variable
{
    public class V100VariableValueService : IVariableValueService
    {
        private readonly IDataAccessObject _dataAccessObject;
        private readonly IPowerUnitObject _powerUnitObject;
        private readonly IParameterAccessObject _parameterAccessObject;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;
        /// <summary>
        /// Upper bound on references sent in one GetVariables request.
        /// </summary>
        private const int MaxMtrsToMessage = 30;

        public IExtendedVariableValueFormatterService VariableValueFormatterService { private get; set; }

        public V100VariableValueService(IDataAccessObject dataAccessObject, IPowerUnitObject powerUnitObject, IParameterAccessObject parameterAccessObject, IReferenceFactory referenceFactory, ILogger logger,
            IExtendedVariableValueFormatterService variableValueFormatterService = null)
        {
            _dataAccessObject = dataAccessObject;
            _powerUnitObject = powerUnitObject;
            _parameterAccessObject = parameterAccessObject;
            _referenceFactory = referenceFactory;
            VariableValueFormatterService = variableValueFormatterService;
            _logger = logger;
        }

        /// <summary>
        /// Single-reference wrapper: a dataType of 0 or a null formatter means none is given, and
        /// the one result slot is unwrapped from the list.
        /// </summary>
        public IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0, string formatter = null)
        {
            IList<ushort> dataTypes = null;
            if (dataType != 0)
            {
                dataTypes = new List<ushort> { dataType };
            }

            IList<string> formatters = null;
            if (formatter != null)
            {
                formatters = new List<string> { formatter };
            }

            var ret = GetVariableValues(new List<IReference> { reference }, dataTypes, formatters);

            return new ServiceReturn<IVariableValue>
            {
                Value = ret.Value == null ? null : ret.Value[0],
                Ok = ret.Ok,
                Error = ret.Error,
                ErrorCode = ret.ErrorCode,
                ErrorData = ret.ErrorData,
            };
        }

        /// <summary>
        /// dataTypes and formatters, when given, are parallel to references and must have the same
        /// length.
        /// </summary>
        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references, IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            if (formatters != null && references.Count != formatters.Count)
            {
                throw new ArgumentException("Amount of formatters must match the amount of references!", nameof(formatters));
            }

            if (dataTypes != null && references.Count != dataTypes.Count)
            {
                throw new ArgumentException("Amount of datatypes must match the amount of references!", nameof(dataTypes));
            }

            // Each group keeps the original index with its reference, and the group's data type
            // and formatter lists are filled in the same order, so position j in one list matches
            // position j in the others.
            IList<KeyValuePair<int, IReference>> powerUnitKeyValues = new List<KeyValuePair<int, IReference>>();
            IList<KeyValuePair<int, IReference>> memoryKeyValues = new List<KeyValuePair<int, IReference>>();
            IVariableValue[] variableValues = new IVariableValue[references.Count];
            IList<ushort> puDataTypes = null;
            if (dataTypes != null)
            {
                puDataTypes = new List<ushort>();
            }

            IList<string> puFormatters = null;
            if (formatters != null)
            {
                puFormatters = new List<string>();
            }

            IList<ushort> memDataTypes = null;
            if (dataTypes != null)
            {
                memDataTypes = new List<ushort>();
            }

            IList<string> memFormatters = null;
            if (formatters != null)
            {
                memFormatters = new List<string>();
            }

            for (var i = 0; i < references.Count; i++)
            {
                // Only an exact IPMVReference type goes to the power unit; every other reference
                // type is read from memory.
                if (references[i].ReferenceType == typeof(IPMVReference))
                {
                    powerUnitKeyValues.Add(new KeyValuePair<int, IReference>(i, references[i]));
                    if (dataTypes != null)
                    {
                        puDataTypes.Add(dataTypes[i]);
                    }
                    if (formatters != null)
                    {
                        puFormatters.Add(formatters[i]);
                    }
                }
                else
                {
                    memoryKeyValues.Add(new KeyValuePair<int, IReference>(i, references[i]));
                    if (dataTypes != null)
                    {
                        memDataTypes.Add(dataTypes[i]);
                    }
                    if (formatters != null)
                    {
                        memFormatters.Add(formatters[i]);
                    }
                }
            }
            // Ok starts true and only failures below change it; Error and ErrorCode hold the last
            // failure seen.
            var ret = new ServiceReturn<IList<IVariableValue>> {Ok = true};

            //check data types so we won't crash ( cannot issue message without knowing datatype )
            if (powerUnitKeyValues.Count > 0)
            {
                // Power unit reads need a caller data type since the raw data carries none; with
                // dataTypes given the counts always match, so this throws exactly when a power
                // unit reference is requested without dataTypes, before any read.
                if (puDataTypes == null || powerUnitKeyValues.Count != puDataTypes.Count)
                {
                    throw new InvalidOperationException($"Cannot read power unit variables without defining datatypes!");
                }
            }

            //read pu's first
            var powerUnitValues = new List<IVariableValue>();
            for (var j = 0; j < powerUnitKeyValues.Count; j++)
            {
                byte[] data;
                sbyte statusCode;
                // A failed power unit read leaves a null in its slot and sets Ok to false.
                if (_powerUnitObject.ReadPowerData(powerUnitKeyValues[j].Value, out data, out statusCode))
                {
                    // puFormatters is null when no formatters were given, so the null-conditional
                    // index yields a null formatter.
                    powerUnitValues.Add(CreateVariableValue(puDataTypes[j], data, formatter: puFormatters?[j]));
                }
                else
                {
                    ret.Ok = false;
                    ret.Error = V100StatusCodeConverter.ConvertToServiceError(statusCode);
                    ret.ErrorCode = statusCode;
                    powerUnitValues.Add(null);
                }
            }

            // read memory
            var memoryValues = new List<IVariableValue>();
            // mtrCount shrinks for the last batch. Example: 65 memory references are read as
            // batches starting at 0, 30 and 60, the last holding 5.
            var mtrCount = MaxMtrsToMessage;
            var mtrReferences = GetKVPairValues(memoryKeyValues);
            for (var i = 0; i < memoryKeyValues.Count; i += mtrCount)
            {
                if (memoryKeyValues.Count < i + mtrCount)
                {
                    mtrCount = memoryKeyValues.Count - i;
                }

                var mtrRefMessaging = mtrReferences.GetRange(i, mtrCount);
                // The cast works because memFormatters is created as List<string>; the slice lines
                // up with mtrRefMessaging.
                var memFormattersMessaging = ((List<string>)memFormatters)?.GetRange(i, mtrCount);
                var mtrs = new List<IMtrReference>();
                foreach (var reference in mtrRefMessaging)
                {
                    mtrs.Add(reference);
                }
                IList<ushort> types;
                IList<byte[]> data;
                sbyte statusCode;
                if (_dataAccessObject.GetVariables(mtrs, out types, out data, out statusCode))
                {
                    for (var j = 0; j < data.Count; j++)
                    {
                        // Values from a successful batch use the data types returned by the
                        // device, not the caller's dataTypes.
                        memoryValues.Add(CreateVariableValue(types[j], data[j], 0, data[j].Length, memFormattersMessaging?[j], mtrRefMessaging[j]));
                    }
                }
                else
                {
                    // A failed batch is retried one reference at a time so a single bad reference
                    // does not void the rest; each still-failing reference gets a null and a log
                    // entry.
                    if (mtrRefMessaging.Count > 1)
                    {
                        for (var j = 0; j < mtrRefMessaging.Count; j++)
                        {
                            if (_dataAccessObject.GetVariables(new List<IMtrReference> { mtrRefMessaging[j] }, out types, out data, out statusCode))
                            {
                                memoryValues.Add(CreateVariableValue(types[0], data[0], 0, data[0].Length, memFormattersMessaging?[j], mtrRefMessaging[j]));
                            }
                            else
                            {
                                _logger.ErrorWithFormat("Failed to read variable M{0}:T{1}:R{2} value. Error code: {3}", mtrRefMessaging[j].Module, mtrRefMessaging[j].Table, mtrRefMessaging[j].Row, statusCode);
                                ret.Ok = false;
                                ret.Error = V100StatusCodeConverter.ConvertToServiceError(statusCode);
                                ret.ErrorCode = statusCode;
                                memoryValues.Add(null);
                            }
                        }
                    }
                    else
                    {
                        // A single-reference batch has nothing to retry, so its failure is final.
                        _logger.ErrorWithFormat("Failed to read variable M{0}:T{1}:R{2} value. Error code: {3}", mtrRefMessaging[0].Module, mtrRefMessaging[0].Table, mtrRefMessaging[0].Row, statusCode);
                        ret.Ok = false;
                        ret.Error = V100StatusCodeConverter.ConvertToServiceError(statusCode);
                        ret.ErrorCode = statusCode;
                        memoryValues.Add(null);
                    }
                }
            }
            // Memory results are placed before power unit results, each into the slot remembered
            // for its reference, restoring request order.
            for (var i = 0; i < memoryKeyValues.Count; i++)
            {
                variableValues[memoryKeyValues[i].Key] = memoryValues[i];
            }
            for (var i = 0; i < powerUnitKeyValues.Count; i++)
            {
                variableValues[powerUnitKeyValues[i].Key] = powerUnitValues[i];
            }

            ret.Value = variableValues;
            return ret;
        }

        private List<IReference> GetKVPairValues(IList<KeyValuePair<int, IReference>> keyValuePairs)
        {
            var list = new List<IReference>();
            foreach (var keyValuePair in keyValuePairs)
            {
                list.Add(keyValuePair.Value);
            }

            return list;
        }

        /// <summary>
        /// Writes the value's binary form through the transport chosen by reference type; Error and
        /// ErrorCode come from the status code whether or not the write succeeded.
        /// </summary>
        public IServiceReturn SetVariableValue(IReference reference, IVariableValue value)
        {
            sbyte statusCode;

            return new ServiceReturn
            {
                Ok = reference.ReferenceType == typeof(IPMVReference)
                    ? _powerUnitObject.WritePowerData(reference, value.ValueAsBinary, out statusCode)
                    : _dataAccessObject.SetVariableValue(reference, value.ValueAsBinary, out statusCode),
                Error = V100StatusCodeConverter.ConvertToServiceError(statusCode),
                ErrorCode = statusCode
            };
        }

        /// <summary>
        /// Looks up one reference from a name criterion and returns the first match as an HMI MTR
        /// reference; Value stays null on failure.
        /// </summary>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            var ret = new ServiceReturn<IReference>();
            List<IMtrReference> output;
            sbyte statusCode;
            ret.Ok = _dataAccessObject.GetVariableMtrs(new[] {criteria}, out output, out statusCode);
            ret.Error = V100StatusCodeConverter.ConvertToServiceError(statusCode);
            ret.ErrorCode = statusCode;
            var serviceReturn = ret;
            if (serviceReturn.Ok)
            {
                serviceReturn.Value = _referenceFactory.CreateHmiMtrReference(output[0].Module, output[0].Table, output[0].Row);;
            }
            return serviceReturn;
        }

        /// <summary>
        /// Batch lookup; if the batch fails, each criterion is looked up alone and misses become
        /// null, but Ok, Error and ErrorCode keep the batch result.
        /// </summary>
        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            List<IMtrReference> mtrOutput;
            sbyte statusCode;
            var ret = new ServiceReturn<IList<IReference>>()
            {
                Ok = _dataAccessObject.GetVariableMtrs(criteria, out mtrOutput, out statusCode),
                Error = V100StatusCodeConverter.ConvertToServiceError(statusCode),
                ErrorCode = statusCode
            };
            var list = new List<IReference>();
            if (!ret.Ok)
            {
                foreach (var criteriaSingle in criteria)
                {
                    var mtrRet = FindVariableReference(criteriaSingle);
                    list.Add(mtrRet.Ok ? mtrRet.Value : null);
                }
            }
            else
            {
                foreach (var output in mtrOutput)
                {
                    list.Add(_referenceFactory.CreateHmiMtrReference(output.Module, output.Table, output.Row));
                }
            }
            ret.Value = list;
            return ret;
        }

        /// <summary>
        /// Data type decides the class: formatted IEC types get V100FormattedVariableValue, others
        /// a plain V100VariableValue, both little-endian, with formatter stored as the default
        /// formatter.
        /// </summary>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = default(byte[]), int offset = 0, int size = 0, string formatter = null, IReference reference = null)
        {
            // Data type 1000 means the value is fetched as a parameter for the reference, and that
            // data replaces the data passed in; a failed fetch keeps the data passed in.
            if (dataType == 1000 && reference != null)
            {
                sbyte statusCode;
                // size is passed through to the parameter read, and only a successful read
                // replaces data.
                if (_parameterAccessObject.GetParameterValue(reference, size, out var parameterData, out statusCode))
                {
                    data = parameterData;
                }
                else
                {
                    _logger.ErrorWithFormat("Failed to read parameter value M{0}:T{1}:R{2}. Error code: {3}", reference.Module, reference.Table, reference.Row, statusCode);
                }
            }
            return IecTypeConverter.IsFormattedType(dataType)
                ? new V100FormattedVariableValue(dataType, VariableValueFormatterService, _referenceFactory, data, offset, true, size, formatter)
                : new V100VariableValue(dataType, _referenceFactory, VariableValueFormatterService, data, offset, isLittleEndian: true, size: size, defaultFormatter: formatter);
        }
    }
}

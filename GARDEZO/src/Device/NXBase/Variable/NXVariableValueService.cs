using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Common.Cache;
using System.Linq;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Core.Common.Variable;
using System.Collections;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Device.Base.Variable;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Device.NXBase.Variable
{
    /// <summary>
    ///     Service for accessing technology values
    /// </summary>
    public class NXVariableValueService : IVariableValueService
    {
        /// <summary>
        /// The reference cache is created once per service, so variable definitions are cached for
        /// the lifetime of this instance.
        /// </summary>
        public NXVariableValueService(IVariableObject variableObject, IVariableDefinitionObject variableDefinitionObject, IVariableValueFormatterService variableValueFormatterService, IDataCacheFactory dataCacheFactory, ISystemParameterObject systemParameterObject, ILogger logger, bool isLittleEndian = false)
        {
            _variableObject = variableObject;
            _variableDefinitionObject = variableDefinitionObject;
            _variableValueFormatterService = variableValueFormatterService;
            _systemParameterObject = systemParameterObject;
            _cache = dataCacheFactory.CreateReferenceCache<IVariableDefinition>();
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        /// <summary>
        ///     Creates empty variable value
        /// </summary>
        /// <param name="dataType">Data type</param>
        /// <param name="data">Data</param>
        /// <param name="offset">Data offset</param>
        /// <param name="size">Size in data</param>
        /// <returns>Empty</returns>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0, string formatter = null, IReference reference = null)
        {
            if (reference != null && reference.IsSystemIndex)
            {
                // System indexes go through the creator so that certain indexes get a fixed data
                // type or array handling in place of the requested data type.
                return NXSystemVariableValueCreator.CreateVariableValue(dataType, _isLittleEndian, reference.Index, data, offset, size, formatter);
            }
            else
            {
                return new NXVariableValue(dataType, _isLittleEndian, data, offset, size, formatter);
            }
        }

        /// <summary>
        ///     Gets technology values from the device defined by the variable reference
        /// </summary>
        /// <param name="reference">Reference to technology value in the device</param>
        /// <param name="dataType">Data type. If specified, overides data type in the device</param>
        /// <param name="formatter">Reading formatter. If specified, overides default reading formatter</param>
        /// <returns>Value of a technology value in the device</returns>
        public IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0,
            string formatter = null)
        {
            // Create lists for dataType and formatter if specified
            IList<ushort> dataTypes = null;
            // A null list means no override, so the device's own data type and formatter are used.
            IList<string> formatters = null;

            // A data type of 0 means "not specified" and sends no data-type list.
            if (dataType != 0)
            {
                dataTypes = new List<ushort> { dataType };
            }

            if (formatter != null)
            {
                formatters = new List<string> { formatter };
            }

            // Delegates to the batch read with a single reference and unwraps the first element.
            var rawValue = GetVariableValues(new List<IReference> { reference }, dataTypes, formatters);

            return new ServiceReturn<IVariableValue>
            {
                Value = rawValue.Value == null ? null : rawValue.Value[0],
                Ok = rawValue.Ok,
                Error = rawValue.Error,
                ErrorCode = rawValue.ErrorCode,
                ErrorData = rawValue.ErrorData
            };
        }

        /// <summary>
        ///     Gets technology values from the device defined by the variable references
        /// </summary>
        /// <param name="references">Reference to technology values in the device</param>
        /// <param name="dataTypes">
        ///     Data types. Overides data types in the device. If specified, must match the amount of
        ///     references.
        /// </param>
        /// <param name="formatters">
        ///     Reading formatters. Overides reading formatters in the device. If specified, must match the
        ///     amount of references.
        /// </param>
        /// <returns>Values of technology values in the device in the order of references</returns>
        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references,
            IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            ServiceReturn<IList<IVariableValue>> outputServiceReturn = new ServiceReturn<IList<IVariableValue>>()
            {
                Ok = false,
                Value = null
            };

            // Formatters must line up one to one with references, because they are matched by
            // position.
            if (formatters != null && references.Count != formatters.Count)
            {
                throw new ArgumentException("Amount of formatters must match the amount of references!", nameof(formatters));
            }

            IList<IVariableValue> valueList;
            // With data types given, all references are read in one batch, and a single failure
            // fails the whole read.
            if (dataTypes != null)
            {
                if (references.Count != dataTypes.Count)
                {
                    throw new ArgumentException("Amount of datatypes must match the amount of references!", nameof(dataTypes));
                }

                valueList = GetValues(references, dataTypes, formatters);
            }
            else // get all values one by one because otherwise it would completely fail if one of them fails
            {
                // Without data types, each reference is read on its own so that one bad reference
                // does not sink the others.
                List<IReference> tmpReferences = new List<IReference>();
                IList<IVariableValue> value;
                valueList = new List<IVariableValue>();

                for (int i = 0; i < references.Count; i++) // one by one
                {
                    tmpReferences.Add(references[i]);
                    value = GetValues(tmpReferences);

                    if (value != null && value.Count > 0)
                    {
                        valueList.Add(value[0]);
                    }
                    else if (i > 0)
                    {
                        valueList.Add(null);
                    }
                    // clear temp list
                    tmpReferences.Clear();

                    // check for failure
                    if (valueList.Count == 0)
                    {
                        // This stops with a failure only while nothing at all has been read yet,
                        // i.e. when the first reference fails; after that, a failed read leaves
                        // null at its position, so the result list keeps the order of references.
                        return outputServiceReturn;
                    }
                }
            }

            // This is reached only by the batch path, where GetValues returns null when a device
            // read fails.
            if (valueList == null)
            {
                return outputServiceReturn;
            }

            outputServiceReturn.Ok = true;
            outputServiceReturn.Value = valueList;

            return outputServiceReturn;
        }

        /// <summary>
        ///     Sets technology value in the device
        /// </summary>
        /// <param name="reference">Reference to the variable</param>
        /// <param name="value">The value</param>
        public IServiceReturn SetVariableValue(IReference reference, IVariableValue value)
        {
            ServiceReturn<IVariableValue> outputServiceReturn = new ServiceReturn<IVariableValue>()
            {
                Ok = false
            };

            byte status;
            // The path is chosen in the same way as in GetValues: system index, slot 0 as the
            // operational value, any other slot, or Id for references that are not index
            // references.
            if (reference.ReferenceType == typeof(IIndexReference))
            {
                if (reference.IsSystemIndex)
                {
                    // A failed system parameter write is reported as not Ok.
                    if (_systemParameterObject.SetParameter(reference.Index, value) == false)
                    {
                        return outputServiceReturn;
                    }
                }
                else if (reference.Slot == 0)
                {
                    // set operational value
                    if (_variableObject.SetValueByIndex(reference.Index, value, out status) == false)
                    {
                        // The device status byte is kept raw in ErrorCode and is also mapped to a
                        // ServiceError.
                        outputServiceReturn.Error = ConvertToServiceError(status);
                        outputServiceReturn.ErrorCode = status;
                        return outputServiceReturn;
                    }
                }
                else
                {
                    if (_variableObject.SetValueToSlot(reference.Index, reference.Slot, value, out status) == false)
                    {
                        outputServiceReturn.Error = ConvertToServiceError(status);
                        outputServiceReturn.ErrorCode = status;
                        return outputServiceReturn;
                    }
                }
            }
            else
            {
                if (_variableObject.SetValueById(reference.Id, value, out status) == false)
                {
                    outputServiceReturn.Error = ConvertToServiceError(status);
                    outputServiceReturn.ErrorCode = status;
                    return outputServiceReturn;
                }
            }

            outputServiceReturn.Ok = true;
            return outputServiceReturn;
        }

        /// <summary>
        ///     Finds variable reference in the device based on search criteria
        /// </summary>
        /// <param name="criteria">Search criteria</param>
        /// <returns>Variable reference</returns>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            throw new NotImplementedException("Not supported with this device type!");
        }

        /// <summary>
        ///     Finds variable references in the device based on search criteria
        /// </summary>
        /// <param name="criteria">Search criterias</param>
        /// <returns>Variable references in the order of criterias</returns>
        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            throw new NotImplementedException("Not supported with this device type!");
        }

        /// <summary>
        /// Creates a list of variable values. Overloaded.
        /// </summary>
        /// <param name="references">Reference</param>
        /// <param name="dataTypes">If not null, passed -> GetvaluesBy**</param>
        /// <param name="formatters">If not null, passed -> GetvaluesBy**</param>
        /// <returns>Values in the order of references, or null if reading failed</returns>
        private IList<IVariableValue> GetValues(IList<IReference> references, IList<ushort> dataTypes = null,
            IList<string> formatters = null)
        {
            // Create lists for slot references, indexes and ids
            IList<KeyValuePair<int, IReference>> variableReferences = new List<KeyValuePair<int, IReference>>();
            // Each bucket stores the original position as the Key, so the results can be written
            // back in reference order after the grouped reads.
            IList<KeyValuePair<int, short>> variableIndexes = new List<KeyValuePair<int, short>>();
            IList<KeyValuePair<int, short>> variableIds = new List<KeyValuePair<int, short>>();
            
            // list for system indexes
            IList<KeyValuePair<int, short>> systemIndexes = new List<KeyValuePair<int, short>>();

            // Create array for output
            IVariableValue[] outputValues = new IVariableValue[references.Count];

            IList<IVariableValue> variableIndexValues = null;
            IList<IVariableValue> variableIdValues = null;
            IList<IVariableValue> systemIndexValues = null;
            IList<IVariableValue> mtValues = null;

            // dataTypes & formatters
            IList<ushort> variableIndexValuesDataTypes = null;
            IList<string> variableIndexValuesFormatters = null;
            // Each bucket gets its own data-type and formatter list, filled in step with its
            // references, so position i in a bucket matches the bucket's i-th reference.
            if (dataTypes != null)
            {
                variableIndexValuesDataTypes = new List<ushort>();
            }
            if (formatters != null)
            {
                variableIndexValuesFormatters = new List<string>();
            }

            IList<ushort> variableIdValuesDataTypes = null;
            IList<string> variableIdValuesFormatters = null;
            if (dataTypes != null)
            {
                variableIdValuesDataTypes = new List<ushort>();
            }
            if (formatters != null)
            {
                variableIdValuesFormatters = new List<string>();
            }

            IList<ushort> systemIndexDatatypes = null;
            IList<string> systemIndexFormatters = null;
            if (dataTypes != null)
            {
                systemIndexDatatypes = new List<ushort>();
            }
            if (formatters != null)
            {
                systemIndexFormatters = new List<string>();
            }

            IList<ushort> mtvvDataTypes = null;
            IList<string> mtvvFormatters = null;
            if (dataTypes != null)
            {
                mtvvDataTypes = new List<ushort>();
            }
            if (formatters != null)
            {
                mtvvFormatters = new List<string>();
            }

            // Go through the references
            for (int i = 0; i < references.Count; i++)
            {
                // Variable references
                if (references[i].ReferenceType == typeof(IIndexReference))
                {
                    // A system index is checked before the slot, so a system index reference never
                    // takes the slot path.
                    if (references[i].IsSystemIndex)
                    {
                        systemIndexes.Add(new KeyValuePair<int, short>(i, references[i].Index));
                        if (dataTypes != null)
                        {
                            systemIndexDatatypes.Add(dataTypes[i]);
                        }
                        if (formatters != null)
                        {
                            systemIndexFormatters.Add(formatters[i]);
                        }
                    }
                    else if (references[i].Slot == 0)
                    {
                        variableIndexes.Add(new KeyValuePair<int, short>(i, references[i].Index));
                        if (dataTypes != null)
                        {
                            variableIndexValuesDataTypes.Add(dataTypes[i]);
                        }
                        if (formatters != null)
                        {
                            variableIndexValuesFormatters.Add(formatters[i]);
                        }
                    }
                    else
                    {
                        variableReferences.Add(new KeyValuePair<int, IReference>(i, references[i]));
                        if (dataTypes != null)
                        {
                            mtvvDataTypes.Add(dataTypes[i]);
                        }
                        if (formatters != null)
                        {
                            mtvvFormatters.Add(formatters[i]);
                        }
                    }
                    // Index references are handled by now; anything else falls through to the Id
                    // bucket.
                    continue;
                }

                // Variable Ids
                variableIds.Add(new KeyValuePair<int, short>(i, references[i].Id));
                if (dataTypes != null)
                {
                    variableIdValuesDataTypes.Add(dataTypes[i]);
                }
                if (formatters != null)
                {
                    variableIdValuesFormatters.Add(formatters[i]);
                }
            }

            // Read values with calls
            if (variableIndexes.Count != 0 &&
                _variableObject.GetValuesByIndexes(GetKVPairValues(variableIndexes), out variableIndexValues,
                    variableIndexValuesDataTypes, variableIndexValuesFormatters) == false)
            {
                return null;
            }

            if (variableIds.Count != 0 &&
                _variableObject.GetValuesByIds(GetKVPairValues(variableIds), out variableIdValues, variableIdValuesDataTypes, variableIdValuesFormatters) ==
                false)
            {
                return null;
            }

            if (systemIndexes.Count != 0)
            {
                systemIndexValues = new List<IVariableValue>();
                IList<short> systemIndexShort = GetKVPairValues(systemIndexes);
                for (int i = 0; i < systemIndexShort.Count; i++)
                {
                    // System parameters need a data type; with no override list this throws
                    // InvalidOperationException. The Count < i check does not catch Count == i, so
                    // a short list fails at the indexer instead.
                    if (systemIndexDatatypes == null || systemIndexDatatypes.Count < i)
                    {
                        throw new InvalidOperationException("Reading NX system parameters is not possible without datatype definition.");
                    }
                    IVariableValue outputVariableValue;
                    // The return value of GetParameter is ignored; whatever comes back in the out
                    // value is stored.
                    _systemParameterObject.GetParameter(systemIndexShort[i], systemIndexDatatypes[i], out outputVariableValue);
                    systemIndexValues.Add(outputVariableValue);
                }
            }

            if (variableReferences.Count != 0)
            {
                mtValues = new List<IVariableValue>();
                IList<IReference> tmpMtValues = GetKVPairValues(variableReferences);
                for (int i = 0; i < tmpMtValues.Count; i++)
                {
                    IVariableValue outputValue;
                    // Slot reads are made one at a time; a failed slot read gives null at that
                    // position and not a failure. A data type of 0 and a null formatter are passed
                    // when no override exists.
                    mtValues.Add(_variableObject.GetValueFromSlot(tmpMtValues[i].Index, tmpMtValues[i].Slot, out outputValue, mtvvDataTypes != null && mtvvDataTypes.Count > i ? mtvvDataTypes[i] : (ushort)0, mtvvFormatters != null && mtvvFormatters.Count > i ? mtvvFormatters[i] : null) ? outputValue : null);
                }
            }

            // Merge the variable indexes with other variable values
            if (variableIndexValues != null)
            {
                // The merge writes each value back to its original position; positions whose
                // bucket was not read stay null.
                for (int i = 0; i < variableIndexes.Count; i++)
                {
                    outputValues[variableIndexes[i].Key] = variableIndexValues[i];
                }
            }

            // Merge the variable ids with other variable values
            if (variableIdValues != null)
            {
                for (int i = 0; i < variableIds.Count; i++)
                {
                    outputValues[variableIds[i].Key] = variableIdValues[i];
                }
            }

            // Merge the system indexes with other variable values
            if (systemIndexValues != null)
            {
                for (int i = 0; i < systemIndexes.Count; i++)
                {
                    outputValues[systemIndexes[i].Key] = systemIndexValues[i];
                }
            }

            // Merge the slot values with other variable values
            if (mtValues != null)
            {
                for (int i = 0; i < variableReferences.Count; i++)
                {
                    outputValues[variableReferences[i].Key] = mtValues[i];
                }
            }

            // The output array always has the same length as references.
            return outputValues;
        }

        /// <summary>
        ///     Converts a key value pairs to a list of indexes
        /// </summary>
        /// <param name="keyValuePairs">Key value pairings</param>
        private IList<short> GetKVPairValues(IList<KeyValuePair<int, short>> keyValuePairs)
        {
            List<short> values = new List<short>();
            foreach (KeyValuePair<int, short> kvPair in keyValuePairs)
            {
                values.Add(kvPair.Value);
            }
            return values;
        }

        /// <summary>
        ///     Converts a key value pairs to a list of references
        /// </summary>
        /// <param name="keyValuePairs">Key value pairings</param>
        private IList<IReference> GetKVPairValues(IList<KeyValuePair<int, IReference>> keyValuePairs)
        {
            List<IReference> values = new List<IReference>();
            foreach (KeyValuePair<int, IReference> kvPair in keyValuePairs)
            {
                values.Add(kvPair.Value);
            }
            return values;
        }

        /// <summary>
        ///     Gets the variable
        /// </summary>
        /// <param name="reference">Variable reference</param>
        /// <returns>Variable or null of not found</returns>
        private IVariableDefinition GetVariableDefinition(IReference reference)
        {
            // Returns the single definition, which is null when lookup fails.
            return GetVariableDefinitions(new List<IReference> { reference })[0];
        }

        /// <summary>
        ///     Gets the list of variables
        /// </summary>
        /// <param name="references">Variable references</param>
        /// <returns>Variables in the order of references</returns>
        private IList<IVariableDefinition> GetVariableDefinitions(IList<IReference> references)
        {
            List<IVariableDefinition> variableDefinitions = new List<IVariableDefinition>();

            // Cache hits skip the device call; only lookups that succeed are cached, so a missing
            // definition is asked for again next time.
            foreach (IReference reference in references)
            {
                // Check if variable is defined in cache
                IVariableDefinition cachedVariableDefinition = _cache.GetValueFromCache(reference);

                if (cachedVariableDefinition != null)
                {
                    variableDefinitions.Add(cachedVariableDefinition);
                    continue;
                }

                IVariableDefinition variableDefinition;

                // Get Technology Value field information from the device
                if (reference.ReferenceType == typeof(IIndexReference))
                {
                    // Index definitions are always looked up with 0 as the last argument.
                    if (!_variableDefinitionObject.GetVariableDefinitionByIndex(reference.Index, out variableDefinition,
                        0))
                    {
                        variableDefinitions.Add(null);
                        continue;
                    }

                    //Save to cache
                    _cache.AddValueToCache(reference, variableDefinition);
                    variableDefinitions.Add(variableDefinition);
                    continue;
                }

                if (_variableDefinitionObject.GetVariableDefinitionById(reference.Id, out variableDefinition))
                {
                    _cache.AddValueToCache(reference, variableDefinition);
                    variableDefinitions.Add(variableDefinition);
                    continue;
                }

                variableDefinitions.Add(null);
            }

            return variableDefinitions;
        }
        private ServiceError ConvertToServiceError(byte status)
        {
            // Maps device status bytes 0x01 to 0x0B to service errors; any other byte maps to
            // Unknown.
            switch (status)
            {
                case 0x01:
                    /* Data is not changed because it is locked */
                    return ServiceError.ValueLocked;
                case 0x02:
                    /* Technology value not found */
                    return ServiceError.IdNotFound;
                case 0x03:
                    /* Not a parameter */
                    return ServiceError.NotParameter;
                case 0x04:
                    /* Data is not changed because it is password protected */
                    return ServiceError.ValueIsPasswordProtected;
                case 0x05:
                    /* Eeprom error */
                    return ServiceError.EepromError;
                case 0x06:
                    /* Slot not found */
                    return ServiceError.NoSlotFound;
                case 0x07:
                    /* Unknown data type */
                    return ServiceError.UnknownType;
                case 0x08:
                    /* Value is clamped because it is out of range */
                    return ServiceError.ValueIsOutOfRange;
                case 0x09:
                    /* Write data size mismatch */
                    return ServiceError.DataLengthError;
                case 0x0A:
                    /* Unknown class value */
                    return ServiceError.UnknownClass;
                case 0x0B:
                    /* Unknown command */
                    return ServiceError.UnknownCommand;
                default:
                    return ServiceError.Unknown;
            }
        }

        /// <summary>Service for reading variable definition (format) from the device</summary>
        private readonly IVariableDefinitionObject _variableDefinitionObject;

        /// <summary>Service for reading technology values from the device</summary>
        private readonly IVariableObject _variableObject;

        /// <summary>Service for formatting variable values</summary>
        private readonly IVariableValueFormatterService _variableValueFormatterService;
        private readonly ISystemParameterObject _systemParameterObject;

        /// <summary>Cache for variable information</summary>
        private readonly IDataCache<IReference, IVariableDefinition> _cache;

        /// <summary>Logger</summary>
        private readonly ILogger _logger;

        private readonly bool _isLittleEndian;
    }
}

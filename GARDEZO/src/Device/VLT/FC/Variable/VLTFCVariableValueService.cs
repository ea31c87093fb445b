using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Transport.FC.Parameter;
using GARDEZO.Core.Variable;
using GARDEZO.Device.VLT.Common.Variable;
using GARDEZO.Device.VLT.FC.Drive.Data;

namespace GARDEZO.Device.VLT.FC.Variable
{
    /// <inheritdoc/>
    public class VLTFCVariableValueService : IVariableValueService
    {
        private readonly IFcParameterService _fcParameterService;
        private readonly ILogger _logger;
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fcParameterService">Base service for parameters.</param>
        /// <param name="logger">Logger.</param>
        /// <param name="isLittleEndian">Defaults to false (FC compatible endianness).</param>
        public VLTFCVariableValueService(IFcParameterService fcParameterService, ILogger logger, bool isLittleEndian = false)
        {
            _fcParameterService = fcParameterService;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        /// <inheritdoc/>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0,
            string formatter = null, IReference reference = null)
        {
            return new VLTVariableValue(dataType, _isLittleEndian, data, offset, size, formatter);
        }

        /// <inheritdoc/>
        public IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0, string formatter = null)
        {
            List<VLTVariableValue> variables;

            // Any LastParameterIndex above 0 is read as an array, indexes 0 to LastParameterIndex
            // inclusive; for example 3 gives four reads.
            if (reference.LastParameterIndex > 0)
            {
                variables = new List<VLTVariableValue>();
                // Int counter; the index is passed on to the parameter as a byte.
                for (int i = 0; i <= reference.LastParameterIndex; i++)
                {
                    var ret =
                        _fcParameterService.ReadParameterValue(
                            new VLTFCParameter(reference.ParameterOrMenuNumber, (byte) i, (byte) dataType));

                    if (ret.Ok)
                    {
                        var readTelegramLength = 0;

                        // Only string types take their size from the raw reply; other types pass
                        // size 0.
                        if (FcTypeConverter.IsStringType(dataType) && ret.RawValue != null)
                        {
                            readTelegramLength = ret.RawValue.Length;
                        }

                        variables.Add(new VLTVariableValue(dataType, _isLittleEndian, ret.RawValue, 0, readTelegramLength, formatter));
                    }
                    else
                    {
                        // The first failing index aborts the whole array read and drops the values
                        // read so far.
                        return new ServiceReturn<IVariableValue>
                        {
                            Ok = false,
                            ErrorCode = (byte)ret.Error //NOTE: It is not clear why ret.Error is not tested whether it is type VariableError or ParameterError and treated accordingly. Moreover, both enumerations are enumerated from 0 so that ambiguous error numbers occur.
                        };
                    }
                }
                return new ServiceReturn<IVariableValue>
                {
                    Ok = true,
                    Value = new VLTArrayVariableValue(variables)
                };
            }

            var returnValue = _fcParameterService.ReadParameterValue(
                new VLTFCParameter(reference.ParameterOrMenuNumber, reference.ParameterIndex, (byte)dataType));

            if (returnValue.Ok)
            {
                var readTelegramLength = 0;
                if (FcTypeConverter.IsStringType(dataType) && returnValue.RawValue != null)
                {
                    readTelegramLength = returnValue.RawValue.Length;
                }

                return new ServiceReturn<IVariableValue>
                {
                    Ok = true,
                    Value = new VLTVariableValue(dataType, _isLittleEndian, returnValue.RawValue, 0, readTelegramLength, formatter)
                };
            }

            return new ServiceReturn<IVariableValue>
            {
                Ok = false,
                ErrorCode = (byte)returnValue.Error //NOTE: It is not clear why ret.Error is not tested whether it is type VariableError or ParameterError and treated accordingly. Moreover, both enumerations are enumerated from 0 so that ambiguous error numbers occur.
            };
        }

        /// <inheritdoc/>
        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references, IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            var ret = new List<IVariableValue>();
            var result = new ServiceReturn<IList<IVariableValue>>()
            {
                Ok = true,
                Value = ret
            };
            for (int i = 0; i < references.Count; i++)
            {
                // A failed read adds its null Value in its place, and the overall result then
                // reports the last failure.
                var read = GetVariableValue(references[i], dataTypes != null ? dataTypes[i] : (ushort) 0, formatters != null ? formatters[i] : null);
                ret.Add(read.Value);
                if (!read.Ok)
                {
                    result.Ok = false;
                    result.ErrorCode = read.ErrorCode;
                }
            }

            return result;
        }

        /// <inheritdoc/>
        public IServiceReturn SetVariableValue(IReference reference, IVariableValue value)
        {
            // Both the string form and the binary form of the value are sent; UnformattedValue
            // must not be null.
            var result = _fcParameterService.WriteParameterValue(
                new VLTFCParameter(reference.ParameterOrMenuNumber, reference.ParameterIndex, (byte)value.DataType),
                value.UnformattedValue.ToString(),
                value.ValueAsBinary);

            return new ServiceReturn<IVariableValue>
            {
                Ok = result.Ok,
                ErrorCode = (byte)result.Error //NOTE: It is not clear why ret.Error is not tested whether it is type VariableError or ParameterError and treated accordingly. Moreover, both enumerations are enumerated from 0 so that ambiguous error numbers occur.
            };
        }

        /// <inheritdoc/>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            throw new NotSupportedException();
        }
    }
}

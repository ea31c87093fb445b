/*
 * Reads and writes drive parameter values through the cached DDCP data model service and turns the
 * raw responses into VLTVariableValue objects. GetVariableValues first fetches index metadata for
 * every referenced parameter. It then expands each reference into one request per array index,
 * reads them in batches and fetches index texts. Last, it walks the references again to rebuild
 * single or array values. The expansion and rebuild loops must apply the same rules in the same
 * order, because the rebuild consumes the flat response list by position. Index metadata and index
 * texts are kept in per-parameter-number caches that are filled on demand in chunks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Variable;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Device.VLT.Common.Variable;

namespace GARDEZO.Device.VLT.DDCP.Variable
{
    public class VLTDDCPVariableValueService : IVariableValueService
    {
        private readonly ICachedDDCPDataModelService _ddcpDataModelService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Caches keyed by parameter number; GetIndexTexts and GetIndices fill them whenever any
        /// requested number is missing.
        /// </summary>
        private readonly IDataCache<ushort, IParameterIndexTexts> _indexTextCache;
        private readonly IDataCache<ushort, IParameterIndices> _indiceCache;

        public VLTDDCPVariableValueService(ICachedDDCPDataModelService ddcpDataModelService, IDataCacheFactory dataCacheFactory, IReferenceFactory referenceFactory, ILogger logger, bool isLittleEndian = true)
        {
            _ddcpDataModelService = ddcpDataModelService;
            _referenceFactory= referenceFactory;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
            _indexTextCache = dataCacheFactory.CreateCache<ushort, IParameterIndexTexts>();
            _indiceCache = dataCacheFactory.CreateCache<ushort, IParameterIndices>();
        }

        /// <summary>
        /// Decodes the given bytes using the service's byte order setting.
        /// </summary>
        public IVariableValue CreateVariableValue(ushort dataType, byte[] data = null, int offset = 0, int size = 0, string formatter = null, IReference reference = null)
        {
            return new VLTVariableValue(dataType, _isLittleEndian, data, offset, size, formatter);
        }

        public IServiceReturn<IVariableValue> GetVariableValue(IReference reference, ushort dataType = 0, string formatter = null)
        {
            // Delegates to the list version with a one-element list and returns its Ok flag and
            // first value.
            var result = GetVariableValues(new List<IReference> { reference });
            return new ServiceReturn<IVariableValue>
            {
                Ok = result.Ok,
                Value = result.Value[0]
            };
        }

        private IList<IParameterReadResponse> ReadParameterValues(List<IFcReference> references)
        {
            List<IParameterReadResponse> parameterReadResponses = new List<IParameterReadResponse>();
            // Requests go out in batches of at most 12; e.g. 30 references are read as 12, 12 and
            // 6, and the responses are appended in request order.
            for (int i = 0; i < references.Count; i += 12)
            {
                int itemCount = 12;
                if (references.Count - i < itemCount)
                {
                    itemCount = references.Count - i;
                }
                var response = _ddcpDataModelService.ReadParameterValues(references.GetRange(i, itemCount));
                parameterReadResponses.AddRange(response);
            }
            return parameterReadResponses;
        }

        public IServiceReturn<IList<IVariableValue>> GetVariableValues(IList<IReference> references, IList<ushort> dataTypes = null, IList<string> formatters = null)
        {
            // Parameter numbers are collected in reference order, so mainIndices and later
            // indexTexts line up one-to-one with references through i1.
            var mainReferences = new List<ushort>();
            foreach (var reference in references)
            {
                mainReferences.Add(reference.ParameterOrMenuNumber);
            }
            var mainIndices = GetIndices(mainReferences);

            var fullReferences = new List<IFcReference>();
            foreach (var reference in references)
            {
                if (reference.AllIndices)
                {
                    // Looks up this single parameter again; the earlier GetIndices call normally
                    // leaves it in the cache, so this lookup usually needs no transfer.
                    var indice = GetIndices(new List<ushort> { reference.ParameterOrMenuNumber })[0];
                    // Index data is used only when ErrorCode is 255; only then, and with more than
                    // one index, is every index from 0 upwards requested. Otherwise the reference
                    // falls through to the range or single handling.
                    if (indice.ErrorCode == 255 && indice.NumberOfArrayIndices > 1)
                    {
                        for (int i = 0; i < indice.NumberOfArrayIndices; i++)
                        {
                            fullReferences.Add(_referenceFactory.CreateDdcpReference(reference.ParameterOrMenuNumber, (byte)i, reference.ParameterSetup));
                        }
                        continue;
                    }
                }
                if (reference.LastParameterIndex != 0)
                {
                    // The range is inclusive; e.g. ParameterIndex 2 and LastParameterIndex 5
                    // produce four requests, for indices 2, 3, 4 and 5. A LastParameterIndex of 0
                    // means a single read.
                    for (int i = reference.ParameterIndex; i < reference.LastParameterIndex + 1; i++)
                    {
                        fullReferences.Add(_referenceFactory.CreateDdcpReference(reference.ParameterOrMenuNumber, (byte)i, reference.ParameterSetup));
                    }
                }
                else
                {
                    fullReferences.Add(reference);
                }
            }

            var data = ReadParameterValues(fullReferences);

            // Index texts are fetched after the read, for the same parameter numbers in the same
            // order.
            var indexTexts = GetIndexTexts(mainReferences);

            List<IVariableValue> values = new List<IVariableValue>();
            // offset walks the flat response list and fullReferences, which share one order, while
            // i1 walks references, mainIndices and indexTexts.
            int offset = 0;
            int i1 = 0;
            foreach (var reference in references)
            {
                if (reference.AllIndices)
                {
                    // Uses the indices from the first batch lookup; this test must match the
                    // expansion test above, so that offset consumes exactly the responses
                    // requested for this reference.
                    var indice = mainIndices[i1];
                    if (indice.ErrorCode == 255 && indice.NumberOfArrayIndices > 1)
                    {
                        List<VLTVariableValue> arrayVariableValues = new List<VLTVariableValue>(mainIndices[i1].NumberOfArrayIndices);
                        for (int i = 0; i < mainIndices[i1].NumberOfArrayIndices; i++)
                        {
                            arrayVariableValues.Add(CreateVariableValue(data[offset], indexTexts[i1], i));
                            offset++;
                        }
                        // The array's data type is taken from the response for its last element.
                        values.Add(new VLTArrayVariableValue(arrayVariableValues, data[offset - 1].DataType, indice, reference.ParameterIndex));
                        i1++;
                        continue;
                    }
                }
                if (reference.LastParameterIndex != 0)
                {
                    // Each element gets its real array index i, so its name comes from the
                    // matching index text.
                    List<VLTVariableValue> arrayVariableValues = new List<VLTVariableValue>(reference.LastParameterIndex + 1);
                    for (int i = reference.ParameterIndex; i < reference.LastParameterIndex + 1; i++)
                    {
                        arrayVariableValues.Add(CreateVariableValue(data[offset], indexTexts[i1], i));
                        offset++;
                    }
                    var indice = mainIndices[i1];
                    // The index metadata is attached only when its ErrorCode is 255; otherwise the
                    // array is built without it.
                    if (indice.ErrorCode != 255)
                    {
                        indice = null;
                    }
                    values.Add(new VLTArrayVariableValue(arrayVariableValues, data[offset - 1].DataType, indice, reference.ParameterIndex));
                    i1++;
                    continue;
                }
                // fullReferences[offset] is this same reference, because single references were
                // added unchanged at the matching position.
                values.Add(CreateVariableValue(data[offset], indexTexts[i1], fullReferences[offset].ParameterIndex));
                offset++;
                i1++;
            }

            return new ServiceReturn<IList<IVariableValue>>
            {
                Ok = true,
                Value = values
            };
        }

        private VLTVariableValue CreateVariableValue(IParameterReadResponse parameterReadResponse, IParameterIndexTexts texts, int index = 0)
        {
            int size = 0;
            // Only string types get an explicit size, which is the length of the response data;
            // other types pass 0.
            if (FcTypeConverter.IsStringType(parameterReadResponse.DataType))
            {
                if (parameterReadResponse.MessageData != null)
                {
                    size = parameterReadResponse.MessageData.Length;
                }
            }

            string memValue = null;
            // A name is attached only when the texts have ErrorCode 255 and an entry for this
            // index; otherwise it stays null.
            if (texts.ErrorCode == 255 && texts.NumberOfArrayIndices > index)
            {
                memValue = texts.AdditionalTexts[index].Text;
            }
            return new VLTVariableValue(
                parameterReadResponse.DataType,
                _isLittleEndian,
                parameterReadResponse.MessageData,
                size: size,
                name: memValue
                );
        }

        public IServiceReturn SetVariableValue(IReference reference, IVariableValue value)
        {
            var data = value.ValueAsBinary;
            // For data type 9, an empty binary value is replaced by a single zero byte before
            // writing.
            if (value.DataType == 9 && data.Length == 0)
            {
                data = new byte[] { 0 };
            }
            var result = _ddcpDataModelService.WriteParamaterValue(reference, data);
            // Ok is true only for ParameterError.NoError, and the raw error value is passed on as
            // the error code.
            return new ServiceReturn
            {
                Ok = result == ParameterError.NoError,
                ErrorCode = (short)result
            };
        }

        /// <summary>
        /// Reference search is not offered by this service; both Find methods throw
        /// NotSupportedException.
        /// </summary>
        public IServiceReturn<IReference> FindVariableReference(IMtnReference criteria)
        {
            throw new NotSupportedException();
        }

        public IServiceReturn<IList<IReference>> FindVariableReferences(IList<IMtnReference> criteria)
        {
            throw new NotSupportedException();
        }

        private IList<IParameterIndexTexts> GetIndexTexts(IList<ushort> references)
        {
            List<IParameterIndexTexts> result = new List<IParameterIndexTexts>();
            bool allInCache = true;
            // The cache check stops at the first miss, and one miss makes every requested number
            // be fetched again, cached ones included.
            foreach (ushort reference in references)
            {
                var cachedValue = _indexTextCache.GetValueFromCache(reference);
                if (cachedValue == null)
                {
                    allInCache = false;
                    break;
                }
                result.Add(cachedValue);
            }
            if (!allInCache)
            {
                result = new List<IParameterIndexTexts>();
                var splittedList = SplitList(new List<ushort>(references));
                int i = 0;
                foreach (var splittedReferences in splittedList)
                {
                    // Responses are taken to come back one per requested number and in order, so
                    // result[i + j] is the entry for splittedReferences[j].
                    result.AddRange(_ddcpDataModelService.GetParameterIndexTexts(splittedReferences));
                    for (int j = 0; j < splittedReferences.Count; j++)
                    {
                        _indexTextCache.AddValueToCache(splittedReferences[j], result[i + j]);
                    }
                    i += splittedReferences.Count;
                }
            }
            
            return result;
        }

        private IList<IParameterIndices> GetIndices(IList<ushort> references)
        {
            List<IParameterIndices> result = new List<IParameterIndices>();
            bool allInCache = true;
            foreach (ushort reference in references)
            {
                var cachedValue = _indiceCache.GetValueFromCache(reference);
                if (cachedValue == null)
                {
                    allInCache = false;
                    break;
                }
                result.Add(cachedValue);
            }
            if (!allInCache)
            {
                result = new List<IParameterIndices>();
                var splittedList = SplitList(new List<ushort>(references));
                int i = 0;
                foreach (var splittedReferences in splittedList)
                {
                    result.AddRange(_ddcpDataModelService.GetParameterIndices(splittedReferences));
                    for (int j = 0; j < splittedReferences.Count; j++)
                    {
                        // Numbers whose integer division by 100 gives 25 are never cached, so they
                        // are looked up again through the data model service on every call; e.g.
                        // 2510 gives 25 and is skipped, while 2610 gives 26 and is cached.
                        var p = splittedReferences[j] / 100;
                        if (p != 25)
                        {
                            _indiceCache.AddValueToCache(splittedReferences[j], result[i + j]);
                        }
                    }
                    i += splittedReferences.Count;
                }
            }
            return result;
        }

        /// <summary>
        /// Lazily yields consecutive slices of at most chunkSize items; e.g. 250 numbers give
        /// slices of 100, 100 and 50, and an empty list yields none.
        /// </summary>
        private static IEnumerable<List<T>> SplitList<T>(List<T> values, int chunkSize = 100)
        {
            for (int i = 0; i < values.Count; i += chunkSize)
            {
                yield return values.GetRange(i, Math.Min(chunkSize, values.Count - i));
            }
        }
    }
}

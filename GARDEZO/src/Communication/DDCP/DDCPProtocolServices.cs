/*
 * Implements the protocol-level services for a drive over one synchronous transport. Each public
 * method builds a telegram through CreateTelegram, sets its message type, type header and payload,
 * sends it with SendAndReceive, and parses the returned MessageData into typed objects by moving
 * an offset forward by each parsed record's Size. Multi-byte fields are written and read in the
 * byte order chosen at construction. Requests that can grow large are split into several
 * telegrams, capped by MaxDataLength or by fixed chunk counts, and the replies are gathered in
 * send order. Static parameter attributes can be served from a cache kept per instance, wizard
 * calls first check the drive's protocol version, and file transfers run as an initiate-then-poll
 * loop with CRC checks and resends.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Crc;
using GARDEZO.Communication.DDCP.Alarms;
using GARDEZO.Communication.DDCP.DataModel;
using GARDEZO.Communication.DDCP.Files;
using GARDEZO.Communication.DDCP.Transport;
using GARDEZO.Communication.DDCP.Wizard;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Control;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Files;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP
{
    /// <summary>
    /// One instance serves every implemented interface, so all of them share the same transport,
    /// byte-order flag and static-attribute cache.
    /// </summary>
    public class DDCPProtocolServices : ICachedDDCPDataModelService, IDDCPDataModelService, IDDCPAlarmService, IDDCPDriveControlService, IDDCPFileService, IDdcpProtocolInfo, IDDCPWizardService
    {
        /// <summary>
        /// Lowest protocol version at which the wizard calls run; AssertProtocolVersion compares
        /// the drive's version against it before any wizard telegram is built.
        /// </summary>
        private static readonly Version WizardSupportedVersion = new Version(1,0,1);

        /// <summary>
        /// Every request in this class goes through this object, always with a second argument of
        /// 0, and it also supplies the drive's protocol version for the version checks and the
        /// alarm-log handling.
        /// </summary>
        private readonly IDDCPSyncProtocol _syncProtocol;
        /// <summary>
        /// May be null, because the constructor defaults it to null.
        /// </summary>
        private readonly IBusDeviceSelector _busDeviceSelector;
        /// <summary>
        /// Passed to CustomBitConverter and to the response parsers so that multi-byte fields in
        /// requests and replies use one agreed byte order.
        /// </summary>
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Keyed by parameter or menu number only, so references that differ just in index or setup
        /// share one cached entry.
        /// </summary>
        private readonly IDataCache<ushort, IStaticParameterAttributes> _staticAttributeCache;
        
        /// <summary>
        /// Byte budget per telegram for chunked payloads: 245 / 3 = 81 references per attribute
        /// request and 245 / 2 = 122 numbers per text-id request.
        /// </summary>
        private const ushort MaxDataLength = 245;
        /// <summary>
        /// Retry limit used by ResendFileDataTransferRequest when a received block's CRC does not
        /// match its data.
        /// </summary>
        private const int FileTransferMaxResends = 5;


        /// <summary>
        /// The cache is created once here and lives as long as this instance; dataCacheFactory is
        /// dereferenced right away, so passing null throws.
        /// </summary>
        public DDCPProtocolServices(IDDCPSyncProtocol syncProtocol, IDataCacheFactory dataCacheFactory,
                                    IBusDeviceSelector busDeviceSelector = null, bool isLittleEndian = true)
        {
            _syncProtocol = syncProtocol;
            _busDeviceSelector = busDeviceSelector;
            _isLittleEndian = isLittleEndian;

            _staticAttributeCache = dataCacheFactory.CreateCache<ushort, IStaticParameterAttributes>();
        }

        /// <summary>
        /// For this to work, the drive must return Ack/Nack...
        /// </summary>
        public IList<IMenuElement> GetMenuChildren(ushort id)
        {
            var dataList = new List<IMenuElement>();

            // The payload is the two-byte menu id.
            var request = CreateTelegram(null, 0, 2);
            request.MessageType = (byte)DDCPMessageTypes.GetMenuChildren;
            request.MessageData = CustomBitConverter.GetBytes(id, _isLittleEndian);
 
            var response = _syncProtocol.SendAndReceive(request, 0);

            // The reply's TypeHeader holds the number of menu elements that follow.
            var count = response.TypeHeader;
            var index = 0;
            for (var i = 0; i < count; ++i)
            {
                // Elements can differ in length, so each one is decoded at the running offset and
                // the offset then moves on by that element's Size.
                var menuElement = new MenuElement(response.MessageData, index, _isLittleEndian);
                dataList.Add(menuElement);
                index += menuElement.Size;
            }

            return dataList;
        }

        public IList<IStaticParameterAttributes> GetStaticParameterAttributes(IList<IParameterReference> references)
        {
            // A copy of the input list is taken so GetRange can be used no matter which IList
            // implementation the caller passed in.
            var refs = new List<IParameterReference>(references);
            var sParamAttr = new List<IStaticParameterAttributes>();

            // 32 - 2 = 30 references per chunk. For example, 65 references become chunks of 30, 30
            // and 5, requested in that order, and their results are appended in the same order.
            const int maxChunkCount = 32 - 2;

            for (var i = 0; i < refs.Count; i += maxChunkCount)
            {
                var chunkCount = maxChunkCount;
                // The last chunk takes only what remains.
                if (refs.Count - i < chunkCount)
                    chunkCount = refs.Count - i;

                var chunk = refs.GetRange(i, chunkCount);
                sParamAttr.AddRange(GetStaticParameterAttributeChunk(chunk));
            }

            return sParamAttr;
        }

        /// <summary>
        /// Fetches the attributes for one chunk. A reply of one byte or less is treated as a failed
        /// batch and triggers a one-by-one fallback. Any other reply is parsed as consecutive
        /// records, each sized by its own Size.
        /// </summary>
        private IList<IStaticParameterAttributes> GetStaticParameterAttributeChunk(IList<IParameterReference> references)
        {
            var staticParameterAttributes = new List<IStaticParameterAttributes>();
            var staticParameterAttributesBinary = GetParameterAttributes(references, DDCPMessageTypes.GetStaticParamAttributes);
            
            // A one-byte reply counts as failure, the same as an empty one.
            if (staticParameterAttributesBinary.Length <= 1)
            {
                // For some reason, if one of these is missing, no response is received at all. Hence,
                // if this happens, we have to refetch them one-by-one.
                foreach (var reference in references)
                {
                    var singleStaticParameterAttributesBinary = GetParameterAttributes(new List<IParameterReference> { reference }, DDCPMessageTypes.GetStaticParamAttributes);
                    // An empty single reply is stored as null rather than skipped, so the list
                    // keeps one entry per reference and stays in input order.
                    // GetStaticParameterAttributesFromCache depends on that order.
                    staticParameterAttributes.Add(singleStaticParameterAttributesBinary.Length == 0 ? null : new StaticParameterAttributes(singleStaticParameterAttributesBinary, 0, _isLittleEndian));
                }
            }
            else
            {
                // Records are read back to back until the payload is used up. An attribute is not
                // tied to its reference by a field here, only by its position.
                var staticParameterIndex = 0;
                while (staticParameterIndex < staticParameterAttributesBinary.Length)
                {
                    var sParamAttr = new StaticParameterAttributes(staticParameterAttributesBinary,
                        staticParameterIndex, _isLittleEndian);
                    staticParameterIndex += sParamAttr.Size;
                    staticParameterAttributes.Add(sParamAttr);
                }
            }
            return staticParameterAttributes;
        }

        /// <summary>
        /// Requests the dynamic attributes for all references and parses the combined reply in
        /// order. The n-th record is paired with the n-th reference to learn how wide its value is.
        /// </summary>
        public IList<IDynamicParameterAttributes> GetDynamicParameterAttributes(IList<IParameterReference> references)
        {
            var dynamicParameterAttributes = new List<IDynamicParameterAttributes>();
            // GetParameterAttributes may send several telegrams, but it returns the replies joined
            // into one array, so parsing below treats them as a single stream.
            var dynamicParameterAttributesBinary = GetParameterAttributes(references, DDCPMessageTypes.GetDynamicParamAttributes);
            
            var dynamicParameterIndex = 0;
            var referenceIndex = 0;
            while (dynamicParameterIndex < dynamicParameterAttributesBinary.Length)
            {
                // The value width comes from the reference's type. It is raised to at least 4
                // below, so a 2-byte type is read with a 4-byte slot.
                var length = FcTypeConverter.GetSize(references[referenceIndex].Type);
                if (length < 4)
                {
                    length = 4;
                }
                // Each record advances the offset by its own Size, and referenceIndex moves on in
                // step, keeping record n matched to reference n.
                var dParamAttr = new DynamicParameterAttributes(length, dynamicParameterAttributesBinary, dynamicParameterIndex, _isLittleEndian);
                dynamicParameterIndex += dParamAttr.Size;
                ++referenceIndex;

                dynamicParameterAttributes.Add(dParamAttr);
            }

            return dynamicParameterAttributes;
        }

        /// <summary>
        /// Encodes each reference as a three-byte slot: the two-byte number at offset 0 and the
        /// setup at offset 2. Packs as many slots per telegram as fit in MaxDataLength. With 100
        /// references, 300 bytes exceed 245, so 81 references are sent first and the remaining 19
        /// (57 bytes) follow. An empty list sends nothing and returns an empty array.
        /// </summary>
        private byte[] GetParameterAttributes(IList<IParameterReference> references, DDCPMessageTypes type)
        {
            var count = 0;
            var responseData = new byte[0];

            while (count < references.Count)
            {
                // Takes either all remaining references, if their 3-byte slots fit, or the 81 (245
                // / 3) that do.
                var packetCount = (references.Count - count) * 3 <= MaxDataLength ? references.Count - count : MaxDataLength / 3;
                var requestData = new byte[packetCount * 3];

                for (var i = 0; i < packetCount; ++i)
                {
                    CustomBitConverter.SetBytes(requestData, i * 3, references[count + i].ParameterOrMenuNumber, _isLittleEndian);
                    CustomBitConverter.SetBytes(requestData, i * 3 + 2, references[count + i].ParameterSetup, _isLittleEndian);
                }

                var request = CreateTelegram(null, 0, requestData.Length);
                // TypeHeader tells the drive how many references this payload holds; it always
                // fits in a byte, since packetCount is at most 81.
                request.TypeHeader = (byte)packetCount;
                request.MessageType = (byte)type;
                request.MessageData = requestData;

                var response = _syncProtocol.SendAndReceive(request, 0);
                // Replies are appended in send order so callers can parse them as one continuous
                // stream.
                responseData = CustomBitConverter.Combine(responseData, response.MessageData);
                count += packetCount;
            }

            return responseData;
        }
        
        public IList<IParameterChoices> GetParameterChoices(IList<IParameterReference> references)
        {
            return GetSupportedParameterChoices(references);
        }

        /// <summary>
        /// Expands array references into one reference per index, requests choice lists in chunks
        /// of 15 references, and regroups the returned choices so that consecutive references with
        /// the same parameter number land in one ParameterChoices entry.
        /// </summary>
        private IList<IParameterChoices> GetSupportedParameterChoices(IList<IParameterReference> references)
        {
            var flattenedReferences = new List<IParameterReference>();
            for (var i = 0; i < references.Count; i++)
            {
                // A LastParameterIndex of 0 marks a plain reference, which is kept as is.
                if (references[i].LastParameterIndex == 0)
                {
                    flattenedReferences.Add(references[i]);
                }
                else
                {
                    // The range is inclusive. A reference with ParameterIndex 2 and
                    // LastParameterIndex 4 becomes three references with indices 2, 3 and 4, all
                    // sharing its number and setup.
                    for (var j = references[i].ParameterIndex; j <= references[i].LastParameterIndex; ++j)
                    {
                        flattenedReferences.Add(new ParameterReference(references[i].ParameterOrMenuNumber, j, references[i].ParameterSetup));
                    }
                }
            }

            var parameterChoices = new List<IParameterChoices>();

            var choicesList = new List<ParameterChoice>();
            const int arrayParameterChoicesMaxCount = 15; //244/16=15 array para choices, 244/8=30 parachoices if not an array # info: this doesnt cover where other choices are for the same parameter as the parameter with array

            // counter runs across all chunks and points at the flattened reference that the next
            // parsed choice belongs to. Each parsed choice moves it on by one, so grouping assumes
            // one choice per reference, in request order.
            var counter = 0;
            for (var i = 0; i < flattenedReferences.Count; i += arrayParameterChoicesMaxCount)
            {
                var chunkCount = arrayParameterChoicesMaxCount;
                if (flattenedReferences.Count - i < chunkCount)
                {
                    chunkCount = flattenedReferences.Count - i;
                }

                var chunk = flattenedReferences.GetRange(i,chunkCount);

                // Each reference takes 4 bytes: the two-byte number, then index and setup one byte
                // each at offsets 2 and 3. A full chunk of 15 therefore sends 60 bytes.
                var data = new byte[chunk.Count*4];
                for (var j = 0; j < chunk.Count; j++)
                {
                    CustomBitConverter.SetBytes(data, j * 4, chunk[j].ParameterOrMenuNumber, _isLittleEndian);
                    CustomBitConverter.SetBytes(data, j * 4 + 2, chunk[j].ParameterIndex, _isLittleEndian);
                    CustomBitConverter.SetBytes(data, j * 4 + 3, chunk[j].ParameterSetup, _isLittleEndian);
                }

                var request = CreateTelegram(null, 0, data.Length);
                request.TypeHeader = (byte)chunk.Count;
                request.MessageType = (byte)DDCPMessageTypes.GetParamChoiceList;
                request.MessageData = data;

                var response = _syncProtocol.SendAndReceive(request, 0);

                //Parsing
                var responseIndex = 0;
                // Choices are parsed back to back, each advancing the offset by its own Size,
                // until this chunk's reply is used up.
                while (responseIndex < response.MessageData.Length)
                {
                    // A change of parameter number between the previous and the current reference
                    // closes the open group before the current choice is added. For references 10,
                    // 10, 11, the choices group as [10, 10] and [11].
                    if (counter > 0 && flattenedReferences[counter - 1].ParameterOrMenuNumber != flattenedReferences[counter].ParameterOrMenuNumber)
                    {
                        parameterChoices.Add(new ParameterChoices(choicesList));

                        choicesList = new List<ParameterChoice>();
                    }
                    
                    var choice = new ParameterChoice(response.MessageData, responseIndex, _isLittleEndian);
                    responseIndex += choice.Size;

                    choicesList.Add(choice);

                    // The choice for the last flattened reference also closes the final group,
                    // because no later number change would ever add it.
                    if (counter + 1 == flattenedReferences.Count)
                    {
                        parameterChoices.Add(new ParameterChoices(choicesList));
                    }

                    ++counter;
                }
            }
            return parameterChoices;
        }

        public IList<IParameterIndexTexts> GetParameterIndexTexts(IList<ushort> parameterNumbers)
        {
            return GetArrayParameterIndexTexts(parameterNumbers);
        }

        /// <summary>
        /// Sends all numbers in one telegram, two bytes each, with their count in the TypeHeader.
        /// The reply is parsed as consecutive records, each advancing the offset by its own Size,
        /// so an empty reply gives an empty list.
        /// </summary>
        public IList<IParameterIndexTexts> GetArrayParameterIndexTexts(IList<ushort> parameterNumbers)
        {
            var data = new byte[parameterNumbers.Count * 2];
            var index = 0;
            for (var i = 0; i < parameterNumbers.Count; ++i)
            {
                CustomBitConverter.SetBytes(data, index, parameterNumbers[i], _isLittleEndian);
                index += 2;
            }

            var request = CreateTelegram(null, 0, data.Length);
            request.TypeHeader = (byte)parameterNumbers.Count;
            request.MessageType = (byte)DDCPMessageTypes.GetParamIndexFunction;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var parameterIndexTextsList = new List<IParameterIndexTexts>();
            index = 0;
            while (index < response.MessageData.Length)
            {
                var parameterIndexTexts = new ParameterIndexTexts(response.MessageData, index, _isLittleEndian);
                index += parameterIndexTexts.Size;
                parameterIndexTextsList.Add(parameterIndexTexts);
            }
            return parameterIndexTextsList;
        }

        /// <summary>
        /// Uses the same request layout as GetArrayParameterIndexTexts, but with its own message
        /// type and record parser.
        /// </summary>
        public IList<IParameterIndices> GetParameterIndices(IList<ushort> parameterNumbers)
        {
            var data = new byte[parameterNumbers.Count * 2];
            var index = 0;
            for (var i = 0; i < parameterNumbers.Count; ++i)
            {
                CustomBitConverter.SetBytes(data, index, parameterNumbers[i], _isLittleEndian);
                index += 2;
            }

            var request = CreateTelegram(null, 0, data.Length);
            request.TypeHeader = (byte)parameterNumbers.Count;
            request.MessageType = (byte)DDCPMessageTypes.GetParamIndices;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var parameterIndicesList = new List<IParameterIndices>();
            index = 0;
            while (index < response.MessageData.Length)
            {
                var parameterIndices = new ParameterIndices(response.MessageData, index, _isLittleEndian);
                index += parameterIndices.Size;
                parameterIndicesList.Add(parameterIndices);
            }
            return parameterIndicesList;
        }

        public ILcpRestoreList GetLcpRestoreList(LcpRestoreListType type = LcpRestoreListType.All)
        {
            // Passes the enum's underlying value as the TypeHeader of the byte-based overload.
            return GetLcpRestoreList((byte) type);
        }

        public bool StartStopLcpCopy(bool start)
        {
            var request = CreateTelegram();
            // The start flag travels in the TypeHeader, 1 to start and 0 to stop. Success is read
            // back as a reply TypeHeader of 1.
            request.TypeHeader = (byte)(start ? 1 : 0);
            request.MessageType = (byte)DDCPMessageTypes.StartStopLcpCopy;

            var response = _syncProtocol.SendAndReceive(request, 0);
            return response.TypeHeader == 1;
        }

        /// <summary>
        /// If any attribute is missing from the cache, all attributes are fetched from the drive and added to the cache.
        /// </summary>
        public IList<IStaticParameterAttributes> GetStaticParameterAttributesFromCache(IList<IParameterReference> references)
        {
            IList<IStaticParameterAttributes> attributes = new List<IStaticParameterAttributes>();
            var allFoundInCache = true;
            // The scan stops at the first miss. Entries already found are thrown away and replaced
            // by a full fetch of every reference. A cached value that reads back as null also
            // counts as a miss.
            foreach (var reference in references)
            {
                var cacheResult = _staticAttributeCache.GetValueFromCache(reference.ParameterOrMenuNumber);
                if (cacheResult == null)
                {
                    allFoundInCache = false;
                    break;
                }
                attributes.Add(cacheResult);
            }

            if (!allFoundInCache)
            {
                attributes = GetStaticParameterAttributes(references);
                // Results are stored by position: the i-th result goes under the i-th reference's
                // number, including any null placeholder. This requires the fetched list to hold
                // at least one entry per reference.
                for (var i = 0; i < references.Count; ++i)
                {
                    _staticAttributeCache.AddValueToCache(references[i].ParameterOrMenuNumber, attributes[i]);
                }
                return attributes;
            }
            return attributes;
        }

        public ILcpRestoreList GetLcpRestoreList(byte typeHeader = 0)
        {
            // typeHeader selects which restore list the drive returns, and the whole reply is
            // parsed as one LcpRestoreList from offset 0.
            var request = CreateTelegram();
            request.TypeHeader = typeHeader;
            request.MessageType = (byte)DDCPMessageTypes.GetLcpRestoreList;

            var response = _syncProtocol.SendAndReceive(request, 0);
            return new LcpRestoreList(response.MessageData, 0, _isLittleEndian);
        }

        public ILcpRestoreList GetLcpRestoreList(byte typeHeader, byte[] typeData)
        {
            // typeData is sent as the payload as given, and the telegram is created with a
            // two-byte data size.
            var request = CreateTelegram(null, 0, 2);
            request.TypeHeader = typeHeader;
            request.MessageType = (byte)DDCPMessageTypes.GetLcpRestoreList;
            request.MessageData = typeData;

            var response = _syncProtocol.SendAndReceive(request, 0);
            return new LcpRestoreList(response.MessageData, 0, _isLittleEndian);
        }

        public IList<ushort> GetLast10Changes(byte setup = 0)
        {
            // The single payload byte is the setup number. The reply is read as consecutive
            // two-byte values, so a 20-byte reply gives 10 entries.
            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte)DDCPMessageTypes.GetLast10Changes;
            request.MessageData = new byte[] { setup };

            var response = _syncProtocol.SendAndReceive(request, 0);
            var last10Changes = new List<ushort>();
            for (var i = 0; i < response.MessageData.Length; i += 2)
            {
                last10Changes.Add(CustomBitConverter.ToUInt16(response.MessageData, i, _isLittleEndian));
            }
            return last10Changes;
        }

        public bool SetPassword(uint password)
        {
            var request = CreateTelegram(null, 0, 4);
            request.MessageType = (byte)DDCPMessageTypes.SetPassword;
            request.MessageData = CustomBitConverter.GetBytes(password, _isLittleEndian);

            var response = _syncProtocol.SendAndReceive(request, 0);
            // Only the first reply byte matters. The method returns true just when it equals
            // DriveResponse.FullAccess; any other access level gives false.
            return (int)DriveResponse.FullAccess == response.MessageData[0];
        }

        public IList<IParameterReadResponse> ReadParameterValues(IList<IFcReference> references)
        {
            // The count is sent in the one-byte TypeHeader, so more than 255 references are
            // rejected before anything is sent.
            if (references.Count > byte.MaxValue)
            {
                throw new InvalidOperationException("Too many references for ReadParameterValue!");
            }

            var data = new byte[references.Count * 4];
            for (var i = 0; i < references.Count; i++)
            {
                // Each reference is turned into its binary form and copied to offset
                // paramData.Length * i. The buffer was sized at 4 bytes per reference, so this
                // layout holds when that binary form is 4 bytes long.
                var paramData =
                    new ParameterReference(references[i].ParameterOrMenuNumber, references[i].ParameterIndex,references[i].ParameterSetup).AsBinary;
                Buffer.BlockCopy(paramData, 0, data, paramData.Length * i, paramData.Length);
            }

            var request = CreateTelegram(null, 0, data.Length);
            request.TypeHeader = (byte)references.Count;
            request.MessageType = (byte)DDCPMessageTypes.ReadParamValue;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var paramResponse = new List<IParameterReadResponse>();
            var dataIndex = 0;
            // The reply's TypeHeader gives the number of records. Each record moves the offset by
            // its value length plus 3, so a record with a 4-byte value moves it by 7.
            for (var i = 0; i < response.TypeHeader; i++)
            {
                var par = new ParameterReadResponse(response.MessageData, dataIndex, _isLittleEndian);
                dataIndex += par.Length + 3; // Skip the 2 bytes as well as the index so that it turns out correctly for the next iteration of the loop.
                paramResponse.Add(par);
            }
            return paramResponse;
        }

        public ParameterError WriteParamaterValue(IFcReference reference, byte[] data)
        {
            // The payload is the reference's binary form followed by the raw value bytes, and data
            // must not be null. The first reply byte is returned as the ParameterError code.
            var request = CreateTelegram(null, 0, 4 + data.Length);
            request.MessageType = (byte) DDCPMessageTypes.WriteParamValue;
            request.MessageData = CustomBitConverter.Combine(new ParameterReference(
                reference.ParameterOrMenuNumber,
                reference.ParameterIndex,
                reference.ParameterSetup).AsBinary,
                data
                );

            var response = _syncProtocol.SendAndReceive(request, 0);
            return (ParameterError)response.MessageData[0];
        }

        public IList<IParameterTextIdResponse> GetParameterTextIds(IList<ushort> parameterNumbers)
        {
            if (parameterNumbers.Count > byte.MaxValue)
            {
                throw new InvalidOperationException("Too many parameter numbers for GetParameterTextsIds!");
            }

            var count = 0;
            var paramTexts = new List<IParameterTextIdResponse>();
            while (count < parameterNumbers.Count)
            {
                // Sends at most 122 (245 / 2) two-byte numbers per telegram and collects the
                // parsed replies in order. For example, 200 numbers go out as 122, then 78.
                var packetCount = (parameterNumbers.Count - count) * 2 <= MaxDataLength
                                 ? parameterNumbers.Count - count
                                 : MaxDataLength / 2; //257 max-length - 3 DDCPSTART - 122*2 Max number of param numbers

                var data = new byte[packetCount * 2];
                for (var i = 0; i < packetCount; i++)
                {
                    var paramData = CustomBitConverter.GetBytes(parameterNumbers[count + i], _isLittleEndian);
                    Buffer.BlockCopy(paramData, 0, data, paramData.Length * i, paramData.Length);
                }

                var request = CreateTelegram(null, 0, data.Length);
                request.TypeHeader = (byte)packetCount;
                request.MessageType = (byte)DDCPMessageTypes.GetParamTextIds;
                request.MessageData = data;

                var response = _syncProtocol.SendAndReceive(request, 0);

                var index = 0;
                // Records from each reply are appended before the next telegram is sent, so the
                // output follows the input order.
                while (index < response.MessageData.Length)
                {
                    //extract data packets
                    var paramTextResponse = new ParameterTextIdResponse(response.MessageData, index, _isLittleEndian);
                    index += paramTextResponse.Size;
                    paramTexts.Add(paramTextResponse);
                }
                count += packetCount;
            }
            return paramTexts;
        }

        public IList<IParameterTextResponse> GetParameterTexts(IList<ushort> parameterNumbers)
        {
            if (parameterNumbers.Count > byte.MaxValue)
            {
                throw new InvalidOperationException("Too many parameter numbers for GetParameterTexts!");
            }

            // Unlike GetParameterTextIds, all numbers go out in a single telegram, with their
            // count in the TypeHeader.
            var data = new byte[parameterNumbers.Count * 2];
            for (var i = 0; i < parameterNumbers.Count; i++)
            {
                var paramData = CustomBitConverter.GetBytes(parameterNumbers[i], _isLittleEndian);
                Buffer.BlockCopy(paramData, 0, data, paramData.Length * i, paramData.Length);
            }

            var request = CreateTelegram(null, 0, data.Length);
            request.TypeHeader = (byte)parameterNumbers.Count;
            request.MessageType = (byte)DDCPMessageTypes.GetParamTexts;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var index = 0;
            var paramTexts = new List<IParameterTextResponse>();
            // Text records vary in length, so each one advances the offset by its own Size until
            // the reply is used up.
            while (index < response.MessageData.Length)
            {
                var paramTextResponse = new ParameterTextResponse(response.MessageData, index, _isLittleEndian);
                index += paramTextResponse.Size;
                paramTexts.Add(paramTextResponse);
            }
            return paramTexts;
        }

        public CommandParameterResponse CommandParameterRequest(ushort keyboardStatus, int pidSetpoint)
        {
            // keyboardStatus is always sent first. A non-zero pidSetpoint enlarges the payload to
            // 6 bytes, with the four-byte setpoint at offset 2, while a setpoint of 0 sends only
            // the 2-byte status.
            var data = new byte[2];
            var index = 0;
            CustomBitConverter.SetBytes(data, index, keyboardStatus, _isLittleEndian);

            if (pidSetpoint != 0)
            {
                data = new byte[6];
                CustomBitConverter.SetBytes(data, index, keyboardStatus, _isLittleEndian);
                CustomBitConverter.SetBytes(data, index + 2, pidSetpoint, _isLittleEndian);
            }

            var request = CreateTelegram(null, 0, data.Length);
            request.MessageType = (byte) DDCPMessageTypes.CommandParamRequest;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var state = (DialogState) response.MessageData[0];

            index = 0;
            switch (state)
            {
                case DialogState.ScreenAction:
                    new ScreenActionResponse(response.MessageData, index, _isLittleEndian);
                    break;
                case DialogState.ScreenOverlay:
                    new ScreenOverlayResponse(response.MessageData, index, _isLittleEndian);
                    break;
                case DialogState.ScreenProgress:
                    new ScreenProgressResponse(response.MessageData, index, _isLittleEndian);
                    break;
                case DialogState.ScreenAborted:
                    new ScreenAbortedResponse(response.MessageData, index, _isLittleEndian);
                    break;
                case DialogState.ScreenPidAuto5:
                    new ScreenPidAuto5Response(response.MessageData, index, _isLittleEndian);
                    break;
                case DialogState.NotActive:
                    break;
            }
            return null;
        }

        public IAlarmLogResponse GetAlarmLog()
        {
            // The reply's TypeHeader gives the number of description records at the start of
            // MessageData. The logged data follows them and is parsed from the offset where the
            // descriptions end.
            var descriptions = new List<ILogAlarmDescription>();

            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.GetAlarmLog;
            var response = _syncProtocol.SendAndReceive(request, 0);

            // Drives that report a version below 1.0 have the decimal count in their description
            // metadata replaced, as set out below.
            var minSupportedVersion = new Version(1, 0);
            var index = 0;
            for (var i = 0; i < response.TypeHeader; i++)
            {
                var description = new LogAlarmDescription(response.MessageData, index, _isLittleEndian);
                index += description.Size;

                // The version is asked for again on each loop pass. For older drives the first
                // five descriptions get fixed decimal counts by position (1, 1, 2, 1, 0); later
                // descriptions and newer drives keep the drive's own value.
                if (_syncProtocol.GetDdcpVersion() < minSupportedVersion)
                {
                    switch (i)
                    {
                        case 0:
                        description.MetaData = SetMetadataDecimals(description.MetaData, 1);
                        break;
                        case 1:
                        description.MetaData = SetMetadataDecimals(description.MetaData, 1);
                        break;
                        case 2:
                        description.MetaData = SetMetadataDecimals(description.MetaData, 2);
                        break;
                        case 3:
                        description.MetaData = SetMetadataDecimals(description.MetaData, 1);
                        break;
                        case 4:
                        description.MetaData = SetMetadataDecimals(description.MetaData, 0);
                        break;
                    }
                }

                descriptions.Add(description);
            }

            // The protocol version is passed on so that LogAlarmData can parse the remaining bytes
            // to match it.
            var loggedData = new LogAlarmData(_syncProtocol.GetDdcpVersion(), response.MessageData, index, _isLittleEndian);

            return new AlarmLogResponse
            {
                Descriptions = descriptions,
                LoggedData = loggedData
            };
        }

        /// <summary>
        /// Sets the 2 lowest bits to parameter(decimals).
        /// </summary>
        private byte SetMetadataDecimals(byte value, byte decimals)
        {
            // Clears the two low bits with 0xFC and adds decimals. For example, 0x2B with decimals
            // 2 gives 0x28 + 2 = 0x2A. A decimals value above 3 would carry into the higher bits.
            return (byte) ((value & 0xFC) + decimals);
        }

        public IAlarmResponse GetActiveAlarms()
        {
            // No payload is sent, and the whole reply is parsed as one AlarmResponse from offset
            // 0.
            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.GetActiveAlarms;

            var response = _syncProtocol.SendAndReceive(request, 0);

            //Packet to alarmresponse thingy
            var alarmResponse = new AlarmResponse(response.MessageData, 0, true);

            return alarmResponse;
        }

        public IList<IAlarmDescription> GetAlarmTexts()
        {
            var alarmDescriptions = new List<IAlarmDescription>();

            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.GetAlarmTexts;
            var response = _syncProtocol.SendAndReceive(request, 0);

            // The records that follow all have the fixed length AlarmDescription.Size, so the
            // offset moves by that constant, not by a value read from each record.
            var index = 2; //WarningCount and AlarmCount
            while (index < response.MessageData.Length)
            {
                var description = new AlarmDescription(response.MessageData, index, _isLittleEndian);
                index += AlarmDescription.Size;

                alarmDescriptions.Add(description);
            }

            return alarmDescriptions;
        }

        public IStatusLines GetStatusLines()
        {
            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.GetStatusLine;

            var response = _syncProtocol.SendAndReceive(request, 0);

            // The reply's TypeHeader is handed to StatusLines together with the payload.
            return new StatusLines(response.TypeHeader, response.MessageData, 0, true);
        }

        public IList<IFileDescription> GetFileData()
        {
            var fileDescriptions = new List<IFileDescription>();

            var request = CreateTelegram();
            request.MessageType = (byte) DDCPMessageTypes.GetFileData;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var index = 0;
            // File descriptions are parsed back to back until the payload is used up, so an empty
            // reply gives an empty list.
            while (index < response.MessageData.Length)
            {
                var fileDescription = new FileDescription(response.MessageData, index, _isLittleEndian);
                index += fileDescription.Size;
                fileDescriptions.Add(fileDescription);
            }

            return fileDescriptions;
        }

        public IFileTransferData PollFileTransfer(Acknowledge acknowledge)
        {
            var request = CreateTelegram();
            request.MessageType = (byte) DDCPMessageTypes.PollFileTransfer;
            // The acknowledge for the previous block goes in the TypeHeader, and the reply carries
            // the next block. Its TypeHeader becomes the Reply value, and its CRC is kept so the
            // caller can check the block.
            request.TypeHeader = (byte) acknowledge;

            var response = _syncProtocol.SendAndReceive(request, 0);

            return new FileTransferData(response.MessageData, (Reply)response.TypeHeader, response.Crc, 0, _isLittleEndian);
        }

        public IFileTransferData InitiateFileTransferFromDrive2(FileType fileType)
        {
            // Starts a transfer for one file type, sent as a one-byte payload, and returns the
            // first block in the same form as PollFileTransfer.
            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte) DDCPMessageTypes.InitiateFileTransfer2;
            request.MessageData = new[] {(byte) fileType};

            var response = _syncProtocol.SendAndReceive(request, 0);

            return new FileTransferData(response.MessageData, (Reply) response.TypeHeader, response.Crc, 0, _isLittleEndian);
        }

        private IFileTransferData ResendFileDataTransferRequest()
        {
            // Polls with Nack until a block's CRC matches its data. The post-increment check
            // allows up to six polls. resendCount reaches 6 only when all six fail, which returns
            // null; a match on the k-th poll breaks out with resendCount at k - 1 and returns that
            // block.
            var resendCount = 0;
            IFileTransferData response = null;
            do
            {
                var tempResponse = PollFileTransfer(Acknowledge.Nack);
                response = tempResponse;
                if (tempResponse.Crc == CrcCalculator.Calculate(response.FileData))
                {
                    break;
                }
            } while (resendCount++ < FileTransferMaxResends);

            if (resendCount > FileTransferMaxResends)
                return null;
            
            return response;
        }

        public IFileTransferData GetFileDataTransferFromDrive(FileType fileType)
        {
            var aggregatedFileData = new List<byte>();
            // Sequence: initiate, then for each block check the CRC, resend if needed, append the
            // data and acknowledge it, which fetches the next block. The loop ends when a reply
            // flags Eot, and that reply's own data is not appended.
            var response = InitiateFileTransferFromDrive2(fileType);
            do
            {
                // A bad block is replaced through Nack polls before anything is appended. If the
                // resend gives up, the whole transfer returns null.
                if (response.Crc != CrcCalculator.Calculate(response.FileData))
                {
                    response = ResendFileDataTransferRequest();
                }
                if(response == null)
                    return null;

                aggregatedFileData.AddRange(response.FileData);
                response = PollFileTransfer(Acknowledge.Ack);
            } while (!response.Eot);
            
            PollFileTransfer(Acknowledge.Ack); // No reponse to this ack, but it is still necessary to terminate the response.

            // The result is a new object over all gathered bytes, with its CRC recomputed over
            // them and its reply set to Eot.
            return new FileTransferData(aggregatedFileData.ToArray(), Reply.Eot, CrcCalculator.Calculate(aggregatedFileData.ToArray()), 0, _isLittleEndian);
        }
        
        public IList<ILanguageSelectionDescription> GetLanguageSelection()
        {
            var languageSelectionFiles = new List<ILanguageSelectionDescription>();

            var request = CreateTelegram();
            request.MessageType = (byte) DDCPMessageTypes.GetLanguageSelection;

            var response = _syncProtocol.SendAndReceive(request, 0);

            var index = 0;
            // Language records are parsed back to back, each advancing the offset by its own Size.
            while (index < response.MessageData.Length)
            {
                var languageSelectionFile = new LanguageSelectionDescription(response.MessageData, index, _isLittleEndian);
                index += languageSelectionFile.Size;
                languageSelectionFiles.Add(languageSelectionFile);
            }

            return languageSelectionFiles;
        }

        public KeyPressStatus SendKeyboadPress(Keys keysPressed)
        {
            var request = CreateTelegram(null, 0, 2);
            request.MessageType = (byte)DDCPMessageTypes.KeyboardStatus;
            // The key bitmask goes as two bytes. A reply Length below 1 is read as
            // WaitSecondKeyPress; otherwise the first data byte is the status.
            request.MessageData = CustomBitConverter.GetBytes((ushort) keysPressed, _isLittleEndian);

            var response = _syncProtocol.SendAndReceive(request, 0);

            return response.Length < 1 ? KeyPressStatus.WaitSecondKeyPress : (KeyPressStatus) ((int)response.MessageData[0]);
        }

        public bool SetSpeedReference(int localReference)
        {
            var request = CreateTelegram(null, 0, 4);
            request.MessageType = (byte) DDCPMessageTypes.SetHandOnReference;
            // The setpoint goes as four bytes. The call returns true only when the reply Length
            // exceeds 1 and its first data byte is non-zero.
            request.MessageData = CustomBitConverter.GetBytes(localReference, _isLittleEndian);

            var response = _syncProtocol.SendAndReceive(request, 0);

            return response.Length > 1 && response.MessageData[0] != 0;
        }

        public void GetSpeedReference(out int localReference, out int actualSpeedInReferenceUnits)
        {
            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.GetLocalSetpointAndActualSpeedReference;

            var response = _syncProtocol.SendAndReceive(request, 0);

            // The reply holds two four-byte integers: the local setpoint at offset 0 and the
            // actual speed at offset 4.
            localReference = CustomBitConverter.ToInt32(response.MessageData, 0, _isLittleEndian);
            actualSpeedInReferenceUnits = CustomBitConverter.ToInt32(response.MessageData, 4, _isLittleEndian);
        }

        public void SendPingIndication()
        {
            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.PingIndication;

            // The reply is received and discarded.
            _syncProtocol.SendAndReceive(request, 0);
        }

        public bool StartWinking()
        {
            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte) DDCPMessageTypes.Winking;
            // A zero payload byte starts winking, and StopWinking sends 1. Both report success
            // when the second reply byte is 0x06, so the reply must hold at least two bytes.
            request.MessageData = new byte[1];

            var response = _syncProtocol.SendAndReceive(request, 0);
            if (response.MessageData[1] == 0x06)
                return true;
            return false;
        }

        public bool StopWinking()
        {
            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte) DDCPMessageTypes.Winking;
            request.MessageData = new byte[] {0x01};

            var response = _syncProtocol.SendAndReceive(request, 0);
            if (response.MessageData[1] == 0x06)
                return true;
            return false;
        }

        public bool SendCloseConnectionIndication()
        {
            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte) DDCPMessageTypes.CloseConnection;
            request.MessageData = new byte[] {0x06};

            // Returns true once SendAndReceive returns; no reply content is examined.
            _syncProtocol.SendAndReceive(request, 0);
            // No response expected to this command (only DDCP echo).
            return true;
        }

        public IStartStopWizardResponse StartWizard()
        {
            return ToggleWizard(Reply.Ack);
        }

        public IStartStopWizardResponse StopWizard()
        {
            return ToggleWizard(Reply.Nack);
        }

        /// <summary>
        /// StartWizard passes Reply.Ack and StopWizard passes Reply.Nack. The value is sent as the
        /// single payload byte of the StartWizard message, and the version check runs first.
        /// </summary>
        private IStartStopWizardResponse ToggleWizard(Reply reply)
        {
            AssertProtocolVersion(WizardSupportedVersion);

            var request = CreateTelegram(null, 0, 1);
            request.MessageType = (byte)DDCPMessageTypes.StartWizard;
            request.MessageData = new[] { (byte)reply };

            var response = _syncProtocol.SendAndReceive(request, 0);
         
            return new StartStopWizardResponse(response.MessageData, 0, _isLittleEndian);
        }

        public IDescribeWizardPageResponse DescribeWizardPage()
        {
            AssertProtocolVersion(WizardSupportedVersion);

            // No payload is sent, and the whole reply describes the current wizard page.
            var request = CreateTelegram();
            request.MessageType = (byte)DDCPMessageTypes.DescribeWizardPage;

            var response = _syncProtocol.SendAndReceive(request, 0);

            return new DescribeWizardPageResponse(response.MessageData, 0, _isLittleEndian);
        }

        public KeyPressStatus GotoNextWizardScreen(Keys keysPressed)
        {
            AssertProtocolVersion(WizardSupportedVersion);

            // Uses the same encoding and empty-reply handling as SendKeyboadPress, but under the
            // wizard message type.
            var request = CreateTelegram(null, 0, 2);
            request.MessageType = (byte)DDCPMessageTypes.GotoNextWizardScreen;
            request.MessageData = CustomBitConverter.GetBytes((ushort)keysPressed, _isLittleEndian);

            var response = _syncProtocol.SendAndReceive(request, 0);

            return response.Length < 1 ? KeyPressStatus.WaitSecondKeyPress : (KeyPressStatus)((int)response.MessageData[0]);
        }

        public IWizardParameterValue ChangeWizardParameterValue(byte wizardParameterNumber, int value, ushort? parameterIndex = null)
        {
            AssertProtocolVersion(WizardSupportedVersion);

            // The payload is the four-byte value, followed by a two-byte index only when one is
            // given, which makes it 6 bytes instead of 4. The wizard parameter number goes in the
            // TypeHeader.
            var length = 4 + (parameterIndex.HasValue ? 2 : 0);
            var data = new byte[length];

            CustomBitConverter.SetBytes(data, 0, value, _isLittleEndian);
            if (parameterIndex.HasValue)
            {
                CustomBitConverter.SetBytes(data, 4, (ushort) parameterIndex, _isLittleEndian);
            }

            var request = CreateTelegram(null, 0, length);
            request.MessageType = (byte)DDCPMessageTypes.ChangeWizardParamValue;
            request.TypeHeader = wizardParameterNumber;
            request.MessageData = data;

            var response = _syncProtocol.SendAndReceive(request, 0);

            return new WizardParameterValue(response.MessageData, 0, _isLittleEndian);
        }

        public IWizardParameterValue ReadWizardParameterValue(byte wizardParameterNumber, ushort? parameterIndex = null)
        {
            AssertProtocolVersion(WizardSupportedVersion);

            // The payload holds only the optional two-byte index and is empty when none is given.
            // The wizard parameter number goes in the TypeHeader.
            var length = parameterIndex.HasValue ? 2 : 0;

            var request = CreateTelegram(null, 0, length);
            request.MessageType = (byte)DDCPMessageTypes.ChangeWizardParamValue;
            request.TypeHeader = wizardParameterNumber;

            if (parameterIndex.HasValue)
            {
                request.MessageData = CustomBitConverter.GetBytes((ushort)parameterIndex, _isLittleEndian);
            }

            var response = _syncProtocol.SendAndReceive(request, 0);

            return new WizardParameterValue(response.MessageData, 0, _isLittleEndian);
        }

        private void AssertProtocolVersion(Version version)
        {
            // Throws a plain Exception naming both versions when the drive reports a lower
            // version. The check reads ProtocolVersion, which asks the transport each time.
            if(this.ProtocolVersion < version)
                throw new Exception(String.Format("This functionality is available from DDCP version {0}. Drive DDCP version is {1}.",
                    version.ToString(), ProtocolVersion));
        }

        private IDDCPTelegram CreateTelegram(byte[] asBinary = null, int offset = 0, int messageDataSize = 0)
        {
            // Every telegram in this class is built here, so the byte-order flag is applied the
            // same way everywhere. Callers pass null and 0 and only vary messageDataSize to match
            // the payload they then assign.
            return new DDCPTelegram(asBinary, offset, messageDataSize, _isLittleEndian);
        }

        public Version ProtocolVersion
        {
            // Not cached: each read asks the transport, so the value reflects the connected drive
            // at the moment of the call.
            get { return _syncProtocol.GetDdcpVersion(); }
        }
    }
}

/*
 * Reads and writes device variables by id, index or slot through an HMI protocol, building request
 * frames for object 0x0B and parsing the replies into NXVariableValue items. A read of a single
 * reference goes through GetValuesWithOneReference. A read of several references is split into
 * batches of ten, and each batch carries an identifier byte that the reply must echo. Index-based
 * calls convert the index with ConvertReference before sending. Writes go through SetVariable with
 * a function byte that combines the addressing mode with fixed flags, and they hand back the
 * device's acknowledge byte as status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Device.NXBase.Variable;

namespace GARDEZO.Device.NXBase.Transport {
    public class NXVariableObject : NXValueTransportServiceBase, IVariableObject {
        /// <summary>
        /// Codes returned in the first reply byte of a write; only Ok counts as success in
        /// SetVariable.
        /// </summary>
        public enum Acknowledge {
            Ok = 0,
            ValueLocked = 1,
            IdNotFound = 2,
            NotParameter = 3,
            ValueIsPasswordProtected = 4,
            EepromError = 5,
            NoSlotFound = 6,
            UnknownType = 7,
            ValueIsOutOfRange = 8,
            DataLengthError = 9,
            UnknownClass = 10,
            UnknownCommand = 11
        }

        /// <summary>
        /// Sent as the first byte of every read request.
        /// </summary>
        private enum VariableReadFunction
        {
            ReadByIndex = 0,
            ReadById = 1,
            ReadByIndexes = 3,
            ReadByIds = 4,
            ReadFromSlot = 10
        }

        /// <summary>
        /// The low values choose the addressing and the higher bits add options; WriteByIndex is 0,
        /// so OR-ing it contributes nothing beyond the other flags.
        /// </summary>
        [Flags]
        private enum VariableWriteFunction
        {
            WriteByIndex = 0,
            WriteById = 1,
            SaveToEeprom = 2,
            WriteToVector = 4,

            /// <summary>
            /// Starts the special task in the control for the variable
            /// </summary>
            StartSpecialTask = 0x20,

            /// <summary>
            /// Saves the special task to EEPROM.
            /// </summary>
            SaveSpecialTaskToEeprom = 0x40,
            WriteToSlot = 0x80
        }

        /// <summary>
        /// Advanced once per multi-reference batch; as a byte it wraps from 255 to 0 in the default
        /// unchecked context.
        /// </summary>
        private byte _identifierProvider;

        /// <summary>
        /// Every write carries these three flags: 0x02 | 0x20 | 0x40 = 0x62.
        /// </summary>
        private readonly VariableWriteFunction
            _writeFlags = VariableWriteFunction.SaveToEeprom
                          | VariableWriteFunction.StartSpecialTask
                          | VariableWriteFunction.SaveSpecialTaskToEeprom;

        public NXVariableObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false) :
            base(protocol, logger, isLittleEndian) {}


        /// <summary>
        /// The id is sent unchanged, unlike the index methods, which convert first.
        /// </summary>
        public bool GetValuesById(short id, out IList<IVariableValue> values, short numberOfVariables = 1,
            ushort dataType = 0x0000, string formatter = null) {
            return GetValuesWithOneReference(id, VariableReadFunction.ReadById, out values, numberOfVariables, dataType,
                formatter);
        }

        public bool GetValuesByIds(IList<short> ids, out IList<IVariableValue> values, IList<ushort> dataTypes = null,
            IList<string> formatters = null) {
            // A single id is routed to the single-reference read, which uses a frame without an
            // identifier byte; it takes the first data type and formatter if any are given.
            if(ids.Count == 1)
                return GetValuesById(ids[0], out values, 1,
                    dataTypes != null && dataTypes.Count > 0 ? dataTypes[0] : (ushort) 0,
                    formatters != null && formatters.Count > 0 ? formatters[0] : null);

            return GetValuesWithMultipleReferences(ids, VariableReadFunction.ReadByIds, out values, dataTypes,
                formatters);
        }

        public bool GetValuesByIndex(short index, out IList<IVariableValue> values, short numberOfVariables = 1,
            ushort dataType = 0x0000, string formatter = null) {
            // The index is converted to the device reference before it is placed in the frame.
            return GetValuesWithOneReference(ConvertReference(index), VariableReadFunction.ReadByIndex, out values,
                numberOfVariables, dataType, formatter);
        }

        public bool GetValuesByIndexes(IList<short> indexes, out IList<IVariableValue> values,
            IList<ushort> dataTypes = null, IList<string> formatters = null) {
            // Same single-item shortcut as GetValuesByIds, but through the index path, so the
            // index is converted once there.
            if(indexes.Count == 1)
                return GetValuesByIndex(indexes[0], out values, 1,
                    dataTypes != null && dataTypes.Count > 0 ? dataTypes[0] : (ushort) 0,
                    formatters != null && formatters.Count > 0 ? formatters[0] : null);

            return GetValuesWithMultipleReferences(ConvertReferences(indexes), VariableReadFunction.ReadByIndexes,
                out values, dataTypes, formatters);
        }

        /// <summary>
        /// Splits the references into batches of at most ten; 23 references become batches of 10,
        /// 10 and 3. dataTypes and formatters need at least as many entries as references, or
        /// GetRange throws ArgumentException. The first failing batch ends the call with false.
        /// </summary>
        private bool GetValuesWithMultipleReferences(IList<short> references, VariableReadFunction function,
            out IList<IVariableValue> values, IList<ushort> dataTypes = null, IList<string> formatters = null) {
            const int cMaxNumberOfRef = 10;

            // Copies into List instances so GetRange can slice each batch.
            List<short> myRef = new List<short>(references);
            List<ushort> myTypes = dataTypes == null ? null : new List<ushort>(dataTypes);
            List<string> myFormat = formatters == null ? null : new List<string>(formatters);

            List<IVariableValue> ret = new List<IVariableValue>();
            // values is bound to the growing list before the loop, so after a failure it still
            // holds the results of the earlier batches.
            values = ret;
            int indexer;
            for(indexer = 0; indexer < references.Count; indexer += cMaxNumberOfRef) {
                int numberOfReferences = Math.Min(cMaxNumberOfRef, references.Count - indexer);
                List<short> subReferences = myRef.GetRange(indexer, numberOfReferences);
                List<ushort> subDataTypes = myTypes == null ? null : myTypes.GetRange(indexer, numberOfReferences);
                List<string> subFormatters = myFormat == null ? null : myFormat.GetRange(indexer, numberOfReferences);

                IList<IVariableValue> subValues = new List<IVariableValue>();
                if(!_GetValuesWithMultipleReferences(subReferences, function, out subValues, subDataTypes, subFormatters))
                    return false;

                ret.AddRange(subValues);
            }

            return true;
        }

        private bool _GetValuesWithMultipleReferences(IList<short> references, VariableReadFunction function,
            out IList<IVariableValue> values, IList<ushort> dataTypes = null, IList<string> formatters = null) {
            values = null;

            // Frame layout: function, count, identifier, then two bytes per reference; three
            // references give 3 + 6 = 9 bytes.
            byte[] data = new byte[3 + 2 * references.Count];

            // Post-increment: this batch uses the current value and the next batch gets the
            // following one.
            byte identifier = _identifierProvider++;
            CustomBitConverter.SetBytes(data, 0, (byte) function, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, (byte) references.Count, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 2, identifier, IsLittleEndian);


            for(int i = 0; i < references.Count; i++) {
                CustomBitConverter.SetBytes(data, 3 + i * 2, references[i], IsLittleEndian);
            }

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage(0x0B, data), out answer);

            // The reply must begin with this batch's identifier and carry more than that one byte;
            // otherwise the batch fails.
            if(answer.Data[0] != identifier || answer.Data.Length == 1) {
                LogError("GetValuesWithMultipleReferences", null);
                return false;
            }

            values = new List<IVariableValue>();

            // Values are parsed back to back from byte 1, and each value's binary length moves the
            // offset to the next value.
            int offset = 1;
            int k = 0;
            while(offset < answer.Data.Length) {
                // Without dataTypes, every value is parsed with type code 0x07.
                ushort tmpDt = 0x07;
                string tmpFmt = null;

                if(dataTypes != null) {
                    // k counts parsed values, so a reply that holds more values than dataTypes has
                    // entries throws here.
                    tmpDt = dataTypes[k];
                }

                if(formatters != null) {
                    tmpFmt = formatters[k];
                }

                //hack to prevent x offset when bool value is empty
                if(IecTypeConverter.GetIecSize(tmpDt) == 1)
                    offset++;

                NXVariableValue tmp = new NXVariableValue(tmpDt, IsLittleEndian, answer.Data, offset, 0, tmpFmt);
                // An empty value would leave offset unchanged and loop forever, so parsing stops
                // with false.
                if(tmp.ValueAsBinary.Length == 0)
                    return false;
                offset += tmp.ValueAsBinary.Length;

                values.Add(tmp);
                ++k;
            }

            return true;
        }


        /// <summary>
        /// Builds a 3-byte frame (function, 2-byte reference) or a 5-byte frame with a 2-byte count
        /// when more than one variable is requested.
        /// </summary>
        private bool GetValuesWithOneReference(short reference, VariableReadFunction function,
            out IList<IVariableValue> values, short numberOfVariables, ushort dataType = 0, string formatter = null) {
            values = null;

            byte[] data = new byte[3];
            if(numberOfVariables > 1)
                data = new byte[5];

            CustomBitConverter.SetBytes(data, 0, (byte) function, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, reference, IsLittleEndian);
            if(numberOfVariables > 1)
                CustomBitConverter.SetBytes(data, 3, numberOfVariables, IsLittleEndian);

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage(0x0B, data), out answer);

            // 0xFF in the first reply byte marks a failed read.
            if(answer.Data[0] == 0xFF) {
                LogError("GetValuesWithOneReference", null);
                return false;
            }

            values = new List<IVariableValue>();

            int offset = 1;
            while(offset < answer.Data.Length) {
                // When no data type is given, the first reply byte is used as the type; a reply
                // starting with 0x07 parses as type 7. Every value in the reply then shares that
                // type.
                NXVariableValue tmp = new NXVariableValue(dataType != 0x0000 ? dataType : answer.Data[0],
                    IsLittleEndian, answer.Data, offset, 0, formatter);
                // Same guard as the batched read: a zero-length value would stop the offset from
                // advancing.
                if(tmp.ValueAsBinary.Length == 0)
                    return false;
                offset += tmp.ValueAsBinary.Length;

                values.Add(tmp);
            }

            return true;
        }

        /// <summary>
        /// Chooses one of three layouts. WriteToVector puts a 2-byte offset at byte 3 and the
        /// payload from byte 5. WriteToSlot puts a 1-byte slot at byte 3 and the payload from byte
        /// 4. Otherwise the payload starts at byte 3. The vector test comes first, so it wins if
        /// both flags are set; a 4-byte value by id gives a 7-byte frame.
        /// </summary>
        private bool SetVariable(short reference, VariableWriteFunction functionFlags, IVariableValue value,
            out byte status, ushort offset = 0x00, byte slot = 0x00) {
            byte[] data;
            if((functionFlags & VariableWriteFunction.WriteToVector) == VariableWriteFunction.WriteToVector) {
                data = new byte[5 + value.ValueAsBinary.Length];

                CustomBitConverter.SetBytes(data, 0, (byte) functionFlags, IsLittleEndian);
                CustomBitConverter.SetBytes(data, 1, reference, IsLittleEndian);
                CustomBitConverter.SetBytes(data, 3, offset, IsLittleEndian);

                for(int i = 0; i < value.ValueAsBinary.Length; i++) {
                    data[i + 5] = value.ValueAsBinary[i];
                }
            } else if((functionFlags & VariableWriteFunction.WriteToSlot) == VariableWriteFunction.WriteToSlot) {
                data = new byte[4 + value.ValueAsBinary.Length];

                CustomBitConverter.SetBytes(data, 0, (byte) functionFlags, IsLittleEndian);
                CustomBitConverter.SetBytes(data, 1, reference, IsLittleEndian);
                CustomBitConverter.SetBytes(data, 3, slot, IsLittleEndian);

                for(int i = 0; i < value.ValueAsBinary.Length; i++) {
                    data[i + 4] = value.ValueAsBinary[i];
                }
            }

            else {
                data = new byte[3 + value.ValueAsBinary.Length];

                CustomBitConverter.SetBytes(data, 0, (byte) functionFlags, IsLittleEndian);
                CustomBitConverter.SetBytes(data, 1, reference, IsLittleEndian);

                for(int i = 0; i < value.ValueAsBinary.Length; i++) {
                    data[i + 3] = value.ValueAsBinary[i];
                }
            }


            IDeviceProtocolMessage answer;
            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(0x0B, data), out answer);
            // The raw acknowledge byte goes to the caller even when the write fails, so it can be
            // matched against Acknowledge.
            status = answer.Data[0];
            if(status == (byte) Acknowledge.Ok)
                return true;
            LogError("WriteVariable", null);
            return false;
        }

        /// <summary>
        /// Sends a 4-byte frame (ReadFromSlot, 2-byte index, slot); the index is not converted.
        /// Only one value is parsed, starting at byte 1.
        /// </summary>
        public bool GetValueFromSlot(short index, byte slot, out IVariableValue value, 
            ushort dataType = 0x0000, string formatter = null) {
            value = null;

            byte[] data = new byte[4];
            CustomBitConverter.SetBytes(data, 0, (byte) VariableReadFunction.ReadFromSlot, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 1, index, IsLittleEndian);
            CustomBitConverter.SetBytes(data, 3, slot, IsLittleEndian);

            IDeviceProtocolMessage answer;
            Protocol.SendRead(new DeviceProtocolMessage(0x0B, data), out answer);

            // 0xFF marks failure, as in the single-reference read.
            if(answer.Data[0] == 0xFF) {
                LogError("GetValuesFromSlot", null);
                return false;
            }

            value = new NXVariableValue(dataType != 0x0000 ? dataType : answer.Data[0], IsLittleEndian, answer.Data, 1, 0,
                formatter);
            return true;
        }

        public bool SetValueById(short id, IVariableValue value, out byte status) {
            // The function byte is 0x01 | 0x62 = 0x63.
            return SetVariable(id, VariableWriteFunction.WriteById | _writeFlags, value, out status);
        }

        public bool SetValueByIndex(short index, IVariableValue value, out byte status) {
            return SetVariable(ConvertReference(index), VariableWriteFunction.WriteByIndex | _writeFlags, value,
                out status);
        }

        /// <summary>
        /// Unlike SetValueByIndex, the index is passed without ConvertReference; the function byte
        /// is 0x80 | 0x62 = 0xE2.
        /// </summary>
        public bool SetValueToSlot(short index, byte slot, IVariableValue value, out byte status) {
            return SetVariable(index, VariableWriteFunction.WriteToSlot | _writeFlags, value, out status, 0x00, slot);
        }
    }
}

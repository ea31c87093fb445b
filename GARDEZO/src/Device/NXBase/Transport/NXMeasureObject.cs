/*
 * Sets up periodic measurements on a device and turns the asynchronous measurement messages it
 * then sends into numeric values raised through ValueEvent. DefineMeasurements records each set's
 * points, the data type of each point and the function code actually sent. It also probes whether
 * the device stamps its samples with a time. DataReceived is hooked to the async protocol in the
 * constructor and reads those dictionaries and the TimestampSupport flag to locate and decode each
 * value. A set must therefore be defined before its messages can be decoded, and
 * ClearAllMeasurements needs the stored function code to address the same set on the device.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;

    using System;
    using System.Collections.Generic;

    public class NXMeasureObject : IMeasureObject
    {
        public event MeasurementValuesReceived ValueEvent;
        protected ISyncDeviceProtocol SyncProtocol;
        protected IAsyncDeviceProtocol AsyncProtocol;

        protected ILogger Logger;
        protected bool IsLittleEndian;
        protected bool TimestampSupport;

        /// <summary>
        /// Points of each measurement set, keyed by set id; DataReceived reads it for function
        /// codes 1, 3, 11 and 13, whose messages carry no point list of their own.
        /// </summary>
        protected Dictionary<byte, IList<ushort>> MeasurementPoints = new Dictionary<byte, IList<ushort>>();
        /// <summary>
        /// Function code sent to the device for each set id, which differs from the requested type
        /// when timestamps are not supported.
        /// </summary>
        protected Dictionary<byte, byte> MeasurementType = new Dictionary<byte, byte>();
        /// <summary>
        /// Data type of each point number, shared by all sets, so defining the same point again in
        /// another set overwrites its type.
        /// </summary>
        protected Dictionary<ushort, ushort> MeasurementPointDataTypes = new Dictionary<ushort, ushort>();

        public NXMeasureObject(ISyncDeviceProtocol syncProtocol, IAsyncDeviceProtocol asyncProtocol, ILogger logger, bool isLittleEndian = false)

        {
            SyncProtocol = syncProtocol;
            AsyncProtocol = asyncProtocol;
            IsLittleEndian = isLittleEndian;
            Logger = logger;
            AsyncProtocol.DataReceived += new ProtocolDataReceived(DataReceived);
        }

        /// <summary>
        /// Returns true when the device answers the definition write with a first byte of 0.
        /// dataTypes is paired with measurementPoints by position and needs at least as many
        /// entries.
        /// </summary>
        public bool DefineMeasurements(IList<ushort> measurementPoints, IList<ushort> dataTypes,
            ushort timeInterval, byte measurementType, byte slot = 0, byte measurementSetId = 1)
        {
            MeasurementPoints[measurementSetId] = measurementPoints;
            for (int i = 0; i < measurementPoints.Count; i++)
            {
                MeasurementPointDataTypes[measurementPoints[i]] = dataTypes[i];
            }
            byte[] message;
            // Codes 11, 12 and 13 are the timestamped variants, so for them the device is first
            // asked, through a read of the parameter object carrying 00 01 03, whether it supports
            // timestamps. Support is kept only when the reply's first two bytes are 0 and its
            // third is nonzero; a null reply or any exception turns it off. For any other type
            // TimestampSupport is left as an earlier call set it.
            switch (measurementType)
            {
                case 11:
                case 13:
                case 12:
                    message = new byte[] { 0x00, 0x01, 0x03 };
                    TimestampSupport = true;
                    try
                    {
                        IDeviceProtocolMessage response;
                        SyncProtocol.SendRead(new DeviceProtocolMessage(Objects.Parameter, message), out response);
                        if (response == null || response.Data[0]      != 0x0
                                             || response.Data[1]      != 0x0
                                             || response.Data[2] == 0x00)
                        {
                            TimestampSupport = false;
                        }
                    }
                    catch (Exception)
                    {
                        TimestampSupport = false;
                    }
                    break;
            }
            // Layout: byte 0 point count, byte 1 function code, byte 2 set id, byte 3 slot, bytes
            // 4-5 interval, then two bytes per point; three points give a 12-byte message.
            message = new byte[6 + 2 * measurementPoints.Count];
            if (TimestampSupport)
            {
                message[1] = measurementType;
            }
            else
            {
                // Without timestamp support each timestamped code falls back to its plain variant,
                // the code minus 10: 11 becomes 1, 12 becomes 2, 13 becomes 3.
                switch (measurementType)
                {
                    case 11:
                        message[1] = 1;
                        break;
                    case 13:
                        message[1] = 3;
                        break;
                    case 12:
                        message[1] = 2;
                        break;
                    default:
                        message[1] = measurementType;
                        break;
                }
            }
            // Stored so ClearAllMeasurements later sends the same code the device was given.
            MeasurementType[measurementSetId] = message[1];
            message[0] = (byte)measurementPoints.Count;
            message[2] = measurementSetId;
            message[3] = slot;
            // An interval of 0 is sent as 1.
            if (timeInterval < 1)
            {
                CustomBitConverter.SetBytes(message, 4, 1, IsLittleEndian);
            }
            else
            {
                CustomBitConverter.SetBytes(message, 4, timeInterval, IsLittleEndian);
            }

            for (int i = 0; i < measurementPoints.Count; i++)
            {
                CustomBitConverter.SetBytes(message, 6 + 2 * i, measurementPoints[i], IsLittleEndian);
            }

            IDeviceProtocolMessage outMessage2;
            SyncProtocol.SendWriteWithResponse(new DeviceProtocolMessage(Objects.Measurement, message), out outMessage2);
            if (outMessage2.Data[0] == 0)
                return true;
            return false;
        }

        /// <summary>
        ///     Clears the all measurements.
        /// </summary>
        public void ClearAllMeasurements(byte measurementSetId = 1)
        {
            // Sends a point count of 0 for the set; if no code is stored for the set, both the
            // code and the set id are sent as 0.
            byte[] message = new byte[3];
            message[0] = 0x00;
            message[1] = MeasurementType.ContainsKey(measurementSetId) ? MeasurementType[measurementSetId] : (byte)0;
            message[2] = MeasurementType.ContainsKey(measurementSetId) ? measurementSetId : (byte)0;
            // Only the stored code is dropped; the set's points and the point data types stay in
            // their dictionaries. The write below waits for no reply.
            MeasurementType.Remove(measurementSetId);
            SyncProtocol.SendWrite(new DeviceProtocolMessage(Objects.Measurement, message));
        }
        #region Datahandler

        protected internal void DataReceived(IAsyncDeviceProtocol sender, IDeviceProtocolMessage inMessage)
        {
            IList<double> values = new List<double>();
            // Messages are ignored when nobody listens, when they are not measurement-slot
            // messages, when shorter than the 3-byte header, or when byte 0 is 0xFF. The header is
            // function code, set id and number of values.
            if (ValueEvent != null && inMessage.Object == Objects.MeasurementAsyncSlot
                && inMessage.Data.Length >= 3 && inMessage.Data[0] != 0xFF)
            {
                byte functionCode = inMessage.Data[0];
                byte measurementSetId = inMessage.Data[1];
                byte size = inMessage.Data[2];

                if (size > 0)
                {
                    ushort time;
                    // With timestamps, bytes 3-4 hold the device time and the message must have at
                    // least 5 bytes; otherwise the time is the millisecond part of the local
                    // clock, 0 to 999.
                    if (TimestampSupport && (functionCode == 11
                        || functionCode == 13
                        || functionCode == 12))
                    {
                        if (inMessage.Data.Length < 5)
                        {
                            return;
                        }
                        time = CustomBitConverter.ToUInt16(inMessage.Data, 3, IsLittleEndian);
                    }
                    else
                    {
                        time = (ushort)DateTime.Now.Millisecond;
                    }

                    IList<ushort> points;
                    int offset;

                    // Codes 1, 3, 11 and 13 refer to a defined set, so points come from
                    // MeasurementPoints and values start right after the header: at byte 5 when
                    // codes 11 and 13 carry a timestamp, else at byte 3. An unknown set id drops
                    // the message.
                    if (functionCode == 1
                        || functionCode == 11
                        || functionCode == 3
                        || functionCode == 13)
                    {
                        if (!MeasurementPoints.TryGetValue(measurementSetId, out points))
                        {
                            return;
                        }
                        if (TimestampSupport && (functionCode == 11 || functionCode == 13))
                        {
                            offset = 5;
                        }
                        else
                        {
                            offset = 3;
                        }
                    }
                    else
                    {
                        // Other codes list their points in the message, two bytes each, from byte
                        // 5 for code 12 and from byte 3 otherwise, with values following. For
                        // example, code 2 with size 2 has points in bytes 3-6 and values from byte
                        // 7.
                        if (functionCode == 12)
                        {
                            offset = 5;
                        }
                        else
                        {
                            offset = 3;
                        }
                        if (offset + size * 2 > inMessage.Data.Length)
                        {
                            return;
                        }
                        points = new List<ushort>();
                        for (int i = offset; i < offset + size* 2; i += 2)
                        {
                            points.Add(CustomBitConverter.ToUInt16(inMessage.Data, i, IsLittleEndian));
                        }
                        offset += size * 2;
                    }

                    // A defined set may hold more points than size; only the first size points are
                    // decoded.
                    if (points == null || points.Count < size)
                    {
                        return;
                    }

                    for (int i = 0; i < size; i++)
                    {
                        ushort dataType;
                        // A point with no registered data type, or a value running past the end of
                        // the message, drops the whole message without raising the event.
                        if (!MeasurementPointDataTypes.TryGetValue(points[i], out dataType))
                        {
                            return;
                        }
                        int dataSize = IecTypeConverter.GetIecSize(dataType);
                        if (offset < 0 || dataSize < 0 || offset + dataSize > inMessage.Data.Length)
                        {
                            return;
                        }
                        switch (dataType)
                        {
                            case VariableDataTypes.Char:
                                values.Add((sbyte)inMessage.Data[offset]);
                                break;
                            case VariableDataTypes.Bit:
                            case VariableDataTypes.Byte:
                            case VariableDataTypes.BooleanExtern:
                                values.Add(inMessage.Data[offset]);
                                break;
                            case VariableDataTypes.Unsigned:
                                values.Add(CustomBitConverter.ToUInt16(inMessage.Data, offset, IsLittleEndian));
                                break;
                            case VariableDataTypes.Int:
                            case VariableDataTypes.IntExtern:
                                values.Add(CustomBitConverter.ToInt16(inMessage.Data, offset, IsLittleEndian));
                                break;
                            case VariableDataTypes.Dint:
                            case VariableDataTypes.DintExtern:
                                values.Add(CustomBitConverter.ToInt32(inMessage.Data, offset, IsLittleEndian));
                                break;
                            case VariableDataTypes.Udint:
                                values.Add(CustomBitConverter.ToUInt32(inMessage.Data, offset, IsLittleEndian));
                                break;
                            case VariableDataTypes.Real:
                                values.Add(CustomBitConverter.ToReal4(inMessage.Data, offset, IsLittleEndian));
                                break;
                            // Unhandled types yield NaN, but the offset still advances by the
                            // type's IEC size so later values stay aligned.
                            default:
                                values.Add(Double.NaN);
                                break;
                        }
                        offset += dataSize;
                    }
                    // Points and values are parallel lists in the same order.
                    ValueEvent(functionCode, measurementSetId, points, values, time);
                }
            }
        }
        #endregion

    }
}

// Stand-in for the variable object of an NX drive (a device we lack): reads and writes variables.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Variable object (0x0B). Reads: function 0/1 [fn, ref(2), (count(2))] → [type, values] or 0xFF;
    /// 3/4 [fn, n, identifier, refs] → [identifier, values], one-byte values behind a pad byte; 10
    /// [fn, index(2), slot] → [type, value]. Writes: [fn, ref(2), (offset(2) | slot), value] → [ack],
    /// 8 for a value outside the parameter's limits.
    /// </summary>
    public class NxVariableObject : IHmiObject
    {
        private const byte ReadFailed = 0xFF;
        private const byte IdNotFound = 2;
        private const byte ValueIsOutOfRange = 8;
        private const byte DataLengthError = 9;
        private const byte UnknownCommand = 11;

        private readonly NxVariables _variables;

        public NxVariableObject(NxVariables variables)
        {
            _variables = variables;
        }

        public byte Number => (byte)TransportObject.NX_VARIABLE_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            return type == MessageType.READ ? Read(data) : Write(data);
        }

        private byte[] Read(byte[] data)
        {
            switch (data[0])
            {
                case 0:
                case 1:
                {
                    var reference = CustomBitConverter.ToUInt16(data, 1, false);
                    var count = data.Length >= 5 ? CustomBitConverter.ToUInt16(data, 3, false) : 1;
                    var first = _variables.Find(reference, data[0] == 1);
                    if (first == null)
                    {
                        return new[] { ReadFailed };
                    }
                    var reply = new List<byte> { (byte)first.DataType };
                    for (var i = 0; i < count; i++)
                    {
                        var variable = _variables.Find((ushort)(reference + i), data[0] == 1) ?? first;
                        reply.AddRange(variable.Bytes);
                    }
                    return reply.ToArray();
                }
                case 3:
                case 4:
                {
                    var reply = new List<byte> { data[2] };
                    for (var i = 0; i < data[1]; i++)
                    {
                        var variable = _variables.Find(CustomBitConverter.ToUInt16(data, 3 + 2 * i, false), data[0] == 4);
                        if (variable == null)
                        {
                            return new[] { data[2] };
                        }
                        if (variable.Size == 1)
                        {
                            reply.Add(0);
                        }
                        reply.AddRange(variable.Bytes);
                    }
                    return reply.ToArray();
                }
                case 10:
                {
                    var variable = _variables.Find(CustomBitConverter.ToUInt16(data, 1, false), false);
                    return variable == null ? new[] { ReadFailed } : CustomBitConverter.Combine(new[] { (byte)variable.DataType }, variable.Bytes);
                }
                default:
                    return new[] { ReadFailed };
            }
        }

        private byte[] Write(byte[] data)
        {
            var function = data[0];
            var variable = _variables.Find(CustomBitConverter.ToUInt16(data, 1, false), (function & 0x01) != 0);
            if (variable == null)
            {
                return new[] { IdNotFound };
            }
            var valueOffset = (function & 0x04) != 0 ? 5 : (function & 0x80) != 0 ? 4 : 3;
            if ((function & 0x04) != 0)
            {
                return new[] { UnknownCommand };
            }
            if (data.Length - valueOffset != variable.Size)
            {
                return new[] { DataLengthError };
            }
            var value = System.Convert.ToDouble(IecTypeConverter.GetValue(data, valueOffset, variable.DataType, false));
            if (value < variable.Min || value > variable.Max)
            {
                return new[] { ValueIsOutOfRange };
            }
            variable.Value = value;
            return new byte[] { 0 };
        }
    }
}

// Stand-in for the power unit object of a V100 drive (a device we lack): power unit variables.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Power unit object (0x78): [counter, fn, unit, module, variable, (value)] → [counter, fn,
    /// value] for 1 read / 2 write, or [counter, 0xFF, error] (error 2 "Illegal input" for an
    /// unknown variable, 1 "Function not supported" otherwise). Writes carry the value in a
    /// fixed 8-byte field; the variable's own size decides how much of it counts.
    /// </summary>
    public class V100PowerUnit : IHmiObject
    {
        private const byte ReadPowerData = 0x01;
        private const byte WritePowerData = 0x02;
        private const byte Failed = 0xFF;
        private const byte FunctionNotSupported = 1;
        private const byte IllegalInput = 2;

        private readonly Dictionary<(byte, byte, byte), V100Variable> _variables = new Dictionary<(byte, byte, byte), V100Variable>();

        public byte Number => (byte)TransportObject.POWER_UNIT_OBJECT;

        public V100Variable Add(byte unit, byte module, byte variable, V100Variable value)
        {
            _variables[(unit, module, variable)] = value;
            return value;
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var counter = data[0];
            var function = data[1];
            if (function != ReadPowerData && function != WritePowerData)
            {
                return new[] { counter, Failed, FunctionNotSupported };
            }
            if (!_variables.TryGetValue((data[2], data[3], data[4]), out var variable))
            {
                return new[] { counter, Failed, IllegalInput };
            }
            if (function == WritePowerData)
            {
                variable.Bytes = CustomBitConverter.ToByteArray(data, 5, variable.Bytes.Length);
                return new[] { counter, function };
            }
            return CustomBitConverter.Combine(new[] { counter, function }, variable.Bytes);
        }
    }
}

// Stand-in for the data access object of a V100 drive (a device we lack): reads and writes variables.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.V100.Transport;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Data access object (0x69), which also carries parameter access. Requests lead with [fn,
    /// user(2)]; replies with a signed status byte. 3 GetParameterValue [m, t, r, max(2)] → value;
    /// 4 SetVariableValue [m, t, r, length(2), value], a string up to its type's size, a value outside
    /// a parameter's limits refused; 8 GetVariableMtrByName [count(2), {m, t, name NUL}] → {m, t, r};
    /// 9 GetVariables [max(2), 0(4), {m, t, r}] → {size(2), type(2), value}.
    /// </summary>
    public class V100DataAccess : IHmiObject
    {
        private const byte GetParameterValue = 0x03;
        private const byte SetVariableValue = 0x04;
        private const byte GetVariableMtrByName = 0x08;
        private const byte GetVariables = 0x09;

        private readonly V100Variables _variables;

        public V100DataAccess(V100Variables variables)
        {
            _variables = variables;
        }

        public byte Number => (byte)ProtocolMessagePacket.DataAccessObject;

        public byte[] Handle(MessageType type, byte[] data)
        {
            switch (data[0])
            {
                case GetParameterValue:
                {
                    var variable = Find(data, 3);
                    return variable == null
                        ? V100Status.Reply(V100Status.NotFound)
                        : CustomBitConverter.Combine(new[] { V100Status.Ok }, variable.Bytes);
                }
                case SetVariableValue:
                {
                    var variable = Find(data, 3);
                    if (variable == null)
                    {
                        return V100Status.Reply(V100Status.NotFound);
                    }
                    if (variable.ReadOnly)
                    {
                        return V100Status.Reply(V100Status.Readonly);
                    }
                    // A string takes up to its type's size and is kept as the text it holds.
                    var length = CustomBitConverter.ToUInt16(data, 9, false);
                    var isString = IecTypeConverter.IsStringType(variable.Type);
                    var fits = isString ? length <= IecTypeConverter.GetIecSize(variable.Type) : length == variable.Bytes.Length;
                    if (!fits || data.Length != 11 + length)
                    {
                        return V100Status.Reply(V100Status.SizeMismatch);
                    }
                    if (isString)
                    {
                        variable.Value = IecTypeConverter.GetValue(data, 11, variable.Type, true, length);
                        return V100Status.Reply(V100Status.Ok);
                    }
                    var value = System.Convert.ToDouble(IecTypeConverter.GetValue(data, 11, variable.Type, true));
                    if (value < variable.Min || value > variable.Max)
                    {
                        return V100Status.Reply(V100Status.ParameterOutOfLimits);
                    }
                    variable.Bytes = CustomBitConverter.ToByteArray(data, 11, length);
                    return V100Status.Reply(V100Status.Ok);
                }
                case GetVariableMtrByName:
                {
                    var reply = new List<byte> { V100Status.Ok };
                    var offset = 5;
                    for (var i = 0; i < CustomBitConverter.ToUInt16(data, 3, false); i++)
                    {
                        var name = CustomBitConverter.ToString(data, offset + 4);
                        offset += 4 + CustomBitConverter.GetBytes(name, true).Length;
                        var found = _variables.FindName(name);
                        if (found == null)
                        {
                            return V100Status.Reply(V100Status.NotFound);
                        }
                        var (module, table, row) = found.Value;
                        reply.AddRange(CustomBitConverter.Combine(CustomBitConverter.GetBytes(module, false),
                            CustomBitConverter.GetBytes(table, false), CustomBitConverter.GetBytes(row, false)));
                    }
                    return reply.ToArray();
                }
                case GetVariables:
                {
                    var reply = new List<byte> { V100Status.Ok };
                    for (var offset = 9; offset + 5 < data.Length; offset += 6)
                    {
                        var variable = Find(data, offset);
                        if (variable == null)
                        {
                            return V100Status.Reply(V100Status.NotFound);
                        }
                        reply.AddRange(CustomBitConverter.Combine(CustomBitConverter.GetBytes((ushort)variable.Bytes.Length, false),
                            CustomBitConverter.GetBytes(variable.Type, false), variable.Bytes));
                    }
                    return reply.ToArray();
                }
                default:
                    return V100Status.Reply(V100Status.NotImplemented);
            }
        }

        private V100Variable Find(byte[] data, int offset)
        {
            return _variables.Find(CustomBitConverter.ToInt16(data, offset, false),
                CustomBitConverter.ToInt16(data, offset + 2, false), CustomBitConverter.ToInt16(data, offset + 4, false));
        }
    }
}

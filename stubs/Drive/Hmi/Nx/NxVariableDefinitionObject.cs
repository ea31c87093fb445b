// Stand-in for the variable definition object of an NX drive (a device we lack): monitored values.
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Variable definition object (0x23): READ [2, 3072 + definition index(2) (| 0x8000 without a
    /// slot), (slot)] → [0, 1, definition]: id, value index, name text, unit text, format, data
    /// type, no conversion, no lock, then the value and the name and unit strings (NXVariableDefinition
    /// reads the strings right after its 32-byte head and the value); [0, 0] otherwise.
    /// </summary>
    public class NxVariableDefinitionObject : IHmiObject
    {
        private const ushort None = 0xFFFF;

        private readonly NxMenu _menu;
        private readonly NxVariables _variables;

        public NxVariableDefinitionObject(NxMenu menu, NxVariables variables)
        {
            _menu = menu;
            _variables = variables;
        }

        public byte Number => (byte)TransportObject.NX_VARIABLE_DEFINITION_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            var entry = data[0] == 2
                ? _menu.Find(NxMenu.ValueKind, (CustomBitConverter.ToUInt16(data, 1, false) & 0x7FFF) - NxMenu.ValueKind)
                : null;
            return entry == null ? new byte[2] : CustomBitConverter.Combine(new byte[] { 0, 1 }, Definition(entry));
        }

        private byte[] Definition(NxMenuEntry entry)
        {
            var variable = _variables.ByIndex(entry.VariableIndex);
            var definition = new byte[32];
            CustomBitConverter.SetBytes(definition, 0, entry.VariableIndex, false);
            CustomBitConverter.SetBytes(definition, 2, NxVariables.WireReference(entry.VariableIndex), false);
            CustomBitConverter.SetBytes(definition, 6, (ushort)entry.UnitText, false);
            CustomBitConverter.SetBytes(definition, 14, entry.Format, false);
            CustomBitConverter.SetBytes(definition, 16, variable.DataType, false);
            CustomBitConverter.SetBytes(definition, 18, None, false);
            CustomBitConverter.SetBytes(definition, 30, None, false);
            return CustomBitConverter.Combine(definition, variable.Bytes, Encoding.UTF8.GetBytes(entry.Name + "\0\0"));
        }
    }
}

// Stand-in for the parameter definition object of an NX drive (a device we lack): parameter limits and names.
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Parameter definition object (0x10): READ [0, value reference(2), slot] by the parameter's
    /// variable or [2, 4096 + definition index(2), slot] → [0, 1, definition]: id, value index, name and
    /// unit text, format, data type, constant min/max, class 1, no locks, the value, name and unit
    /// strings (NXParameterDefinition); [0, 0] for no such parameter.
    /// </summary>
    public class NxParameterDefinitionObject : IHmiObject
    {
        private const ushort None = 0xFFFF;

        private readonly NxMenu _menu;
        private readonly NxVariables _variables;

        public NxParameterDefinitionObject(NxMenu menu, NxVariables variables)
        {
            _menu = menu;
            _variables = variables;
        }

        public byte Number => (byte)TransportObject.NX_PARAMETER_DEFINITION_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            var reference = CustomBitConverter.ToUInt16(data, 1, false);
            NxMenuEntry entry = null;
            if (data[0] == 0)
            {
                entry = _menu.Entries.FirstOrDefault(e => e.Kind == NxMenu.ParameterKind && NxVariables.WireReference(e.VariableIndex) == reference);
            }
            else if (data[0] == 2)
            {
                entry = _menu.Find(NxMenu.ParameterKind, reference - NxMenu.ParameterKind);
            }
            return entry == null ? new byte[2] : CustomBitConverter.Combine(new byte[] { 0, 1 }, Definition(entry));
        }

        private byte[] Definition(NxMenuEntry entry)
        {
            var variable = _variables.ByIndex(entry.VariableIndex);
            var definition = new byte[42];
            CustomBitConverter.SetBytes(definition, 0, entry.VariableIndex, false);
            CustomBitConverter.SetBytes(definition, 2, NxVariables.WireReference(entry.VariableIndex), false);
            CustomBitConverter.SetBytes(definition, 6, (ushort)entry.UnitText, false);
            CustomBitConverter.SetBytes(definition, 8, None, false);
            CustomBitConverter.SetBytes(definition, 14, entry.Format, false);
            CustomBitConverter.SetBytes(definition, 16, variable.DataType, false);
            CustomBitConverter.SetBytes(definition, 18, None, false);
            CustomBitConverter.SetBytes(definition, 22, entry.Min, false);
            CustomBitConverter.SetBytes(definition, 26, entry.Max, false);
            CustomBitConverter.SetBytes(definition, 30, None, false);
            CustomBitConverter.SetBytes(definition, 32, 1, false);
            CustomBitConverter.SetBytes(definition, 36, None, false);
            CustomBitConverter.SetBytes(definition, 38, (ushort)1, false);
            CustomBitConverter.SetBytes(definition, 40, None, false);
            return CustomBitConverter.Combine(definition, variable.Bytes, Encoding.UTF8.GetBytes(entry.Name + "\0\0"));
        }
    }
}

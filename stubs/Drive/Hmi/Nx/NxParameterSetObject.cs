// Stand-in for the parameter set transfer object of an NX drive (a device we lack): lists the parameters.
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Parameter set transfer object (0x0C): READ [n(2), 1] → [value reference(2), id(2)] of the n-th
    /// parameter in menu order, or [0, 0] past the last one.
    /// </summary>
    public class NxParameterSetObject : IHmiObject
    {
        private readonly NxMenu _menu;

        public NxParameterSetObject(NxMenu menu)
        {
            _menu = menu;
        }

        public byte Number => (byte)TransportObject.NX_PARAMETER_SET_TRANSFER_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            var parameter = _menu.Entries.Where(entry => entry.Kind == NxMenu.ParameterKind)
                .ElementAtOrDefault(CustomBitConverter.ToUInt16(data, 0, false) - 1);
            return parameter == null
                ? new byte[2]
                : CustomBitConverter.Combine(CustomBitConverter.GetBytes(NxVariables.WireReference(parameter.VariableIndex), false),
                    CustomBitConverter.GetBytes(parameter.VariableIndex, false));
        }
    }
}

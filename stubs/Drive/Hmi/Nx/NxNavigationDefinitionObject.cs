// Stand-in for the navigation definition object of an NX drive (a device we lack): menu groups.
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Navigation definition object (0x25): READ [2, 7168 + definition index(2), slot] → [0, 1, letter,
    /// text index(2), no visible lock (0xFFFF), password 0, name]; [0, 0] for no such group.
    /// </summary>
    public class NxNavigationDefinitionObject : IHmiObject
    {
        private readonly NxMenu _menu;

        public NxNavigationDefinitionObject(NxMenu menu)
        {
            _menu = menu;
        }

        public byte Number => (byte)TransportObject.NX_NAVIGATION_DEFINITION_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            var entry = data[0] == 2 ? _menu.Find(NxMenu.MenuKind, CustomBitConverter.ToUInt16(data, 1, false) - NxMenu.MenuKind) : null;
            if (entry == null)
            {
                return new byte[2];
            }
            var definition = new byte[9];
            definition[1] = 1;
            definition[2] = (byte)entry.Letter;
            CustomBitConverter.SetBytes(definition, 3, entry.TextIndex, false);
            CustomBitConverter.SetBytes(definition, 5, (ushort)0xFFFF, false);
            return CustomBitConverter.Combine(definition, Encoding.UTF8.GetBytes(entry.Name + "\0"));
        }
    }
}

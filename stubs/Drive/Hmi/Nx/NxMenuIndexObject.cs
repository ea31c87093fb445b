// Stand-in for the menu index object of an NX drive (a device we lack): walks the application menu.
using System.Linq;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Menu index object (0x22): READ [1, position(5), 0, 0] → the entry after that position (the
    /// first for all zeros) as [kind(2), definition index(2), slot, its position(5)]; ten zero bytes
    /// past the last entry.
    /// </summary>
    public class NxMenuIndexObject : IHmiObject
    {
        private readonly NxMenu _menu;

        public NxMenuIndexObject(NxMenu menu)
        {
            _menu = menu;
        }

        public byte Number => (byte)TransportObject.NX_MENU_INDEX_OBJECT;

        public byte[] Handle(MessageType type, byte[] data)
        {
            var position = data.Skip(1).Take(5).ToArray();
            var next = 0;
            if (position.Any(b => b != 0))
            {
                var at = _menu.Entries.FindIndex(entry => entry.Position.SequenceEqual(position));
                next = at < 0 ? _menu.Entries.Count : at + 1;
            }
            return next < _menu.Entries.Count ? Entry(next) : new byte[10];
        }

        private byte[] Entry(int number)
        {
            var entry = _menu.Entries[number];
            var reply = new byte[10];
            CustomBitConverter.SetBytes(reply, 0, entry.Kind, false);
            CustomBitConverter.SetBytes(reply, 2, (ushort)entry.DefinitionIndex, false);
            reply[4] = entry.Slot;
            entry.Position.CopyTo(reply, 5);
            return reply;
        }
    }
}

// Stand-in for the application name object of an NX drive (a device we lack): installed applications.
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Application name object (0x11): READ [number, 0] → the 180-byte application info (name(12),
    /// type(2) at 13, id(8) at 15, parameter and application revision, fwvars version ...), or [0]
    /// when no such application is installed.
    /// </summary>
    public class NxApplicationNameObject : IHmiObject
    {
        private readonly List<byte[]> _applications = new List<byte[]>();

        public byte Number => (byte)TransportObject.NX_APPLICATION_NAME_OBJECT;

        public int Count => _applications.Count;

        public void Add(string name, string id, ushort applicationRevision, ushort parameterRevision)
        {
            var info = new byte[180];
            CustomBitConverter.SetBytes(info, 0, name, 12, false);
            CustomBitConverter.SetBytes(info, 15, id, 8, false);
            CustomBitConverter.SetBytes(info, 23, parameterRevision, false);
            CustomBitConverter.SetBytes(info, 25, applicationRevision, false);
            CustomBitConverter.SetBytes(info, 27, (ushort)1, false);
            info[29] = 2;
            _applications.Add(info);
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var number = data[0];
            return number >= 1 && number <= _applications.Count ? _applications[number - 1] : new byte[] { 0 };
        }
    }
}

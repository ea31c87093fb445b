// Stand-in for the fault objects of an NX drive (a device we lack): active faults and fault history.
using System;
using System.Collections.Generic;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXBase.Drive.Fault;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Active fault (0x12) or fault history (0x13) object: READ [n] → [count, 63-byte NXFaultStructure
    /// of fault n], or [count] when n is past the end.
    /// </summary>
    public class NxFaultObject : IHmiObject
    {
        private const int RecordSize = 63;

        private readonly List<byte[]> _faults = new List<byte[]>();

        public NxFaultObject(byte number)
        {
            Number = number;
        }

        public event Action Changed;

        public byte Number { get; }

        public int Count => _faults.Count;

        /// <summary>
        /// Adds a fault record: code, text (14 characters at most) and, for a safety (VSE) fault, the
        /// type bits and subcode.
        /// </summary>
        public void Add(byte code, string text, byte faultType = 0, ushort subcode = 0)
        {
            var record = new byte[RecordSize];
            new NXFaultStructure(record)
            {
                Fcode = code,
                Fclass = 1,
                Ftype = faultType,
                Fcounter = (byte)(_faults.Count + 1),
                FaultText = text,
                Subcode = subcode
            };
            _faults.Add(record);
            Changed?.Invoke();
        }

        public void Clear()
        {
            _faults.Clear();
            Changed?.Invoke();
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var number = data[0];
            if (number < 1 || number > _faults.Count)
            {
                return new[] { (byte)_faults.Count };
            }
            var reply = new byte[1 + RecordSize];
            reply[0] = (byte)_faults.Count;
            Array.Copy(_faults[number - 1], 0, reply, 1, RecordSize);
            return reply;
        }
    }
}

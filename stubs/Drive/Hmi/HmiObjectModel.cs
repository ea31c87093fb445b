// Stand-in for a drive's HMI object table (a device we lack): routes messages to its objects.
using System;
using System.Collections.Generic;
using GARDEZO.Communication.HMIProtocol.Utils;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// The drive at message level: object byte + operator + payload in, reply payload out. Objects that
    /// send unsolicited messages (measurement pushes) raise Pushed; every transport forwards it.
    /// </summary>
    public class HmiObjectModel
    {
        private readonly Dictionary<byte, IHmiObject> _objects = new Dictionary<byte, IHmiObject>();
        private readonly object _lock = new object();

        /// <summary>
        /// An unsolicited message: object byte and payload, sent as an answer.
        /// </summary>
        public event Action<byte, byte[]> Pushed;

        public void Add(IHmiObject hmiObject)
        {
            _objects[hmiObject.Number] = hmiObject;
        }

        public T Get<T>() where T : class, IHmiObject
        {
            foreach (var hmiObject in _objects.Values)
            {
                if (hmiObject is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Reply payload for a request, or null when the object is unknown or the request is a plain
        /// write. Requests are handled one at a time, as the drive does.
        /// </summary>
        public byte[] Answer(byte objectNumber, MessageType type, byte[] data)
        {
            lock (_lock)
            {
                if (!_objects.TryGetValue(objectNumber, out var hmiObject))
                {
                    return null;
                }
                var reply = hmiObject.Handle(type, data ?? new byte[0]);
                return type == MessageType.WRITE ? null : reply;
            }
        }

        public void Push(byte objectNumber, byte[] data)
        {
            Pushed?.Invoke(objectNumber, data);
        }
    }
}

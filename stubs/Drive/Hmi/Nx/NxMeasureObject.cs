// Stand-in for the measure objects of an NX drive (a device we lack): cyclic measurement pushes.
using System.Collections.Generic;
using System.Threading;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXBase.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Measure object (Objects.Measurement): WRITE_WITH_RESPONSE [count, type, set, slot, interval(2)
    /// in 10 ms, points(2)...] → [0] (1 for an unknown point), then the values are pushed on
    /// Objects.MeasurementAsyncSlot as [type, set, count, (timestamp(2) for types 11-13), values];
    /// WRITE [0, type, set] stops the set.
    /// </summary>
    public class NxMeasureObject : IHmiObject
    {
        private const int MinimumIntervalMs = 50;

        private readonly HmiObjectModel _model;
        private readonly NxVariables _variables;
        private readonly object _lock = new object();
        private Timer _timer;
        private ushort _timestamp;

        public NxMeasureObject(HmiObjectModel model, NxVariables variables)
        {
            _model = model;
            _variables = variables;
        }

        public byte Number => Objects.Measurement;

        public byte[] Handle(MessageType type, byte[] data)
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
                if (data[0] == 0)
                {
                    return new byte[] { 0 };
                }
                var points = new List<NxVariable>();
                for (var i = 0; i < data[0]; i++)
                {
                    var variable = _variables.Find(CustomBitConverter.ToUInt16(data, 6 + 2 * i, false), false);
                    if (variable == null)
                    {
                        return new byte[] { 1 };
                    }
                    points.Add(variable);
                }
                var measurementType = data[1];
                var set = data[2];
                var intervalMs = System.Math.Max(MinimumIntervalMs, CustomBitConverter.ToUInt16(data, 4, false) * 10);
                _timer = new Timer(_ => PushValues(measurementType, set, points), null, intervalMs, intervalMs);
                return new byte[] { 0 };
            }
        }

        private void PushValues(byte measurementType, byte set, IList<NxVariable> points)
        {
            var message = new List<byte> { measurementType, set, (byte)points.Count };
            if (measurementType >= 11 && measurementType <= 13)
            {
                _timestamp += 10;
                message.AddRange(CustomBitConverter.GetBytes(_timestamp, false));
            }
            foreach (var point in points)
            {
                message.AddRange(point.Bytes);
            }
            _model.Push(Objects.MeasurementAsyncSlot, message.ToArray());
        }
    }
}

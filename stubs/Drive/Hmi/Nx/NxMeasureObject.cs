// Stand-in for the measure objects of an NX drive (a device we lack): cyclic measurement pushes.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXBase.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Measure object (Objects.Measurement): WRITE_WITH_RESPONSE [count, type, set, slot, interval(2)
    /// in 10 ms, points(2)...] → [0] (1 for an unknown point), then the values are pushed on
    /// Objects.MeasurementAsyncSlot as [type, set, count, (timestamp(2) for types 11-13), values]:
    /// types 1/11 every item each interval, 3/13 every item when one changed, 2/12 only the changed
    /// items, each push listing their points(2) before the values; WRITE [0, type, set] stops the set.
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
                var references = CustomBitConverter.ToByteArray(data, 6, 2 * points.Count);
                var sent = new byte[points.Count][];
                var intervalMs = System.Math.Max(MinimumIntervalMs, CustomBitConverter.ToUInt16(data, 4, false) * 10);
                _timer = new Timer(_ => PushValues(measurementType, set, references, points, sent), null, intervalMs, intervalMs);
                return new byte[] { 0 };
            }
        }

        /// <param name="references">The points as defined, two bytes each.</param>
        /// <param name="sent">The value last pushed of each point, null before the first push.</param>
        private void PushValues(byte measurementType, byte set, byte[] references, IList<NxVariable> points, byte[][] sent)
        {
            var timestamped = measurementType >= 11 && measurementType <= 13;
            if (timestamped)
            {
                _timestamp += 10;
            }
            var changed = Enumerable.Range(0, points.Count).Where(i => sent[i] == null || !sent[i].SequenceEqual(points[i].Bytes)).ToList();
            var changedOnly = measurementType % 10 == 2;
            if (measurementType % 10 != 1 && changed.Count == 0)
            {
                return;
            }
            var pushed = changedOnly ? changed : Enumerable.Range(0, points.Count).ToList();
            var message = new List<byte> { measurementType, set, (byte)pushed.Count };
            if (timestamped)
            {
                message.AddRange(CustomBitConverter.GetBytes(_timestamp, false));
            }
            if (changedOnly)
            {
                pushed.ForEach(i => message.AddRange(CustomBitConverter.ToByteArray(references, 2 * i, 2)));
            }
            foreach (var i in pushed)
            {
                sent[i] = points[i].Bytes;
                message.AddRange(sent[i]);
            }
            _model.Push(Objects.MeasurementAsyncSlot, message.ToArray());
        }
    }
}

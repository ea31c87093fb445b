/*
 * Defines measurements on the NXP drive over TCP, collects the values the drive pushes through
 * ValueEvent, and then clears the measurements. The handler may run on another thread, so the
 * first test guards its list with a lock and signals arrival with an event, and the second test
 * queues each push in a BlockingCollection. The first test checks plain monitoring of two points.
 * The second uses the changed-items mode, where after the first push only the point written
 * through the variable service is sent again.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Drive.Stub.Hmi;
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Monitoring: the drive pushes the defined measurement values on its own, stamped, until cleared;
    /// in the changed-items mode only the values that changed, each with its point.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiMonitoringTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiMonitoringTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void MonitoredValuesArriveOverTcp()
        {
            var drive = Connect.OverTcp();
            try
            {
                var received = new List<IMeasuredValue>();
                var arrived = new ManualResetEventSlim();
                // Each push adds its values under the lock and then sets the event; the test waits
                // only for the first push.
                drive.Monitoring.ValueEvent += values =>
                {
                    lock (received)
                    {
                        received.AddRange(values);
                    }
                    arrived.Set();
                };
                var points = new List<IReference>
                {
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.OutputFrequencyIndex),
                    drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MotorCurrentIndex)
                };

                // The data type list matches the point list one for one, in the same order.
                Assert.True(drive.Monitoring.DefineMeasurements(points,
                    new List<ushort> { (ushort)IecDataType.Int16, (ushort)IecDataType.Real4 }, 100, 0));
                Assert.True(arrived.Wait(5000));
                // Measurements are cleared before the asserts so that no further pushes grow the
                // list while it is read.
                drive.Monitoring.ClearAllMeasurements();

                lock (received)
                {
                    // The first value belongs to the first point, so values keep the order in
                    // which the points were defined.
                    Assert.Equal(NxpProfile.OutputFrequencyIndex, received[0].Id.Index);
                    Assert.Equal(5000, received[0].Value);
                    // The motor current, read as a real, is compared to three decimal places.
                    Assert.Equal(12.5, received[1].Value, 3);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void OnlyChangedValuesArriveInChangedItemsModeOverTcp()
        {
            var drive = Connect.OverTcp();
            try
            {
                var pushes = new BlockingCollection<IList<IMeasuredValue>>();
                drive.Monitoring.ValueEvent += values => pushes.Add(values);
                var maxFrequency = drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MaxFrequencyIndex);
                var points = new List<IReference> { maxFrequency, drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MotorCurrentIndex) };

                Assert.True(drive.Monitoring.DefineMeasurements(points, new List<ushort> { (ushort)IecDataType.UInt16, (ushort)IecDataType.Real4 },
                    100, 0, MeasurementTypes.ChangedItemsWithTimeStamp));
                Assert.True(pushes.TryTake(out var first, 5000));
                // The first push in this mode carries both points, with 5000 for the max
                // frequency.
                Assert.Equal(new[] { 5000, 12.5 }, first.Select(value => value.Value));

                var written = drive.VariableService.CreateVariableValue((ushort)IecDataType.UInt16);
                written.ValueAsDouble = 4000;
                // The write goes through the variable service, so the drive sees a change on one
                // point only.
                Assert.True(drive.VariableService.SetVariableValue(maxFrequency, written).Ok);
                Assert.True(pushes.TryTake(out var changed, 5000));
                drive.Monitoring.ClearAllMeasurements();

                // The push after the write holds just the changed point, with its index and its
                // new value.
                var value = Assert.Single(changed);
                Assert.Equal(NxpProfile.MaxFrequencyIndex, value.Id.Index);
                Assert.Equal(4000, value.Value);
            }
            finally
            {
                // The value is put back to 5000 so the shared drive again holds the value that the
                // first push of this test expects.
                _drive.Profile.Variables.ByIndex(NxpProfile.MaxFrequencyIndex).Value = 5000;
                Connect.Dispose(drive);
            }
        }
    }
}

using System.Collections.Generic;
using System.Threading;
using Drive.Stub.Hmi;
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Variable;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Monitoring: the drive pushes the defined measurement values on its own, stamped, until cleared.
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

                Assert.True(drive.Monitoring.DefineMeasurements(points,
                    new List<ushort> { (ushort)IecDataType.Int16, (ushort)IecDataType.Real4 }, 100, 0));
                Assert.True(arrived.Wait(5000));
                drive.Monitoring.ClearAllMeasurements();

                lock (received)
                {
                    Assert.Equal(NxpProfile.OutputFrequencyIndex, received[0].Id.Index);
                    Assert.Equal(5000, received[0].Value);
                    Assert.Equal(12.5, received[1].Value, 3);
                }
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

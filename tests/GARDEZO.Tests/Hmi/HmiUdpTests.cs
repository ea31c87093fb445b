/*
 * Connects API1 over HMI/UDP through a VSP board built on the fixture's drive model, then reads
 * the max frequency variable by its HMI index. The board is started before connecting. The using
 * block encloses the try/finally, so the device is disposed before the board shuts down.
 */
using Drive.Stub.Hmi;
using Drive.Stub.Vsp;
using GARDEZO.API;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// HMI over UDP: the stand-in's VSP board on 127.0.0.2 (ports 65390/65391) in front of the NXP drive.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiUdpTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiUdpTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ConnectsAndReadsAVariableOverUdp()
        {
            // The board shares the fixture profile's model, so the value read over UDP, 5000, is
            // the model's own max frequency.
            using (var board = new VspServer(_drive.Profile.Model))
            {
                board.Start();
                var drive = API1.DeviceConnector.ConnectToDevice("127.0.0.2", TransportLayer.HmiOverUdp, ping: false);
                try
                {
                    Assert.Equal(DeviceType.NXP, drive.Connection.DeviceType);
                    Assert.Equal(ProtocolState.Connected, drive.Connection.ProtocolState);
                    var maxFrequency = drive.ReferenceFactory.CreateHmiIndexReference(NxpProfile.MaxFrequencyIndex);
                    var read = drive.VariableService.GetVariableValue(maxFrequency);
                    Assert.True(read.Ok);
                    Assert.Equal(5000, read.Value.ValueAsDouble);
                }
                finally
                {
                    API1.DeviceConnector.DisposeDevice(drive);
                }
            }
        }
    }
}

/*
 * Reads all device infos of the FC drive over TCP and checks the name, serial number, energy
 * counter value and energy counter unit by info type. ToDictionary on Type throws if any type is
 * reported twice, so the test also requires each type to appear only once.
 */
using System.Linq;
using GARDEZO.Core.Device.Identification;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// Device info: name and serial number from parameter 1563, the energy counter from 1502.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcDeviceInfoTests
    {
        [Fact]
        public void ReadsTheDriveInfos()
        {
            var drive = Connect.OverTcp();
            try
            {
                var infos = drive.DeviceInfo.GetAllInfos().ToDictionary(i => i.Type, i => i.Value);
                Assert.Equal("Stand-in drive", infos[DeviceInfoType.DriveName]);
                Assert.Equal("Stand-in drive", infos[DeviceInfoType.DriveSerialNumber]);
                Assert.Equal("1234", infos[DeviceInfoType.EnergyCounterValue]);
                Assert.Equal("kWh", infos[DeviceInfoType.EnergyCounterUnit]);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

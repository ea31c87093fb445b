/*
 * Reads every device info of the NXP drive over TCP into a dictionary keyed by info type and
 * compares the entries with constants of the drive's profile. An empty option slot gives no entry
 * at all, not an empty value, and the slot B check relies on that. ToDictionary also requires each
 * type to be reported only once.
 */
using System.Linq;
using Drive.Stub.Hmi;
using GARDEZO.Core.Device.Identification;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Device info of the NXP drive: boards, application, counters and firmware interface.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiDeviceInfoTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiDeviceInfoTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsAllInfosOverTcp()
        {
            var drive = Connect.OverTcp();
            try
            {
                var infos = drive.DeviceInfo.GetAllInfos().ToDictionary(info => info.Type, info => info.Value);

                Assert.Equal("NXP", infos[DeviceInfoType.DriveType]);
                Assert.Equal(NxpProfile.SerialNumber, infos[DeviceInfoType.NX_PowerUnitSerialNumber]);
                Assert.Equal("NX_5 (7,5)", infos[DeviceInfoType.NX_PowerUnit]);
                Assert.Equal(NxpProfile.ApplicationName, infos[DeviceInfoType.NX_Application1_Application_Name]);
                Assert.Equal("1", infos[DeviceInfoType.NX_Application_CurrentApplication]);
                Assert.Equal(NxpProfile.PackageName, infos[DeviceInfoType.NX_VCNName]);
                Assert.Equal("5", infos[DeviceInfoType.NX_FirmwareInterface]);
                // Slot A only has to start with the board code, so any text after it is not pinned
                // down.
                Assert.StartsWith("OPTA1", infos[DeviceInfoType.NX_SlotA]);
                Assert.False(infos.ContainsKey(DeviceInfoType.NX_SlotB));
                // The day counter comes back as text with its unit appended.
                Assert.Equal("12 d", infos[DeviceInfoType.NX_OPDayCounter]);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

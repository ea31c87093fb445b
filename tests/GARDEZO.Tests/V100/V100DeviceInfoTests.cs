/*
 * Reads the V100's device information over HMI/TCP, both all at once and one type at a time. The
 * expected values come from V100Profile or from literals of the drive's tables. Types the drive
 * has no data for, such as slot C and the first power board label, are left out of the list
 * instead of appearing empty.
 */
using System;
using System.Linq;
using Drive.Stub.Hmi.V100;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Device info of the V100 drive: identification, variables, energy counter and board tables.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100DeviceInfoTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100DeviceInfoTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ReadsAllInfos()
        {
            var drive = _drive.Connect();
            try
            {
                // ToDictionary throws on a repeated key, so this line also checks that each info
                // type is listed only once.
                var infos = drive.DeviceInfo.GetAllInfos().ToDictionary(info => info.Type, info => info.Value);

                Assert.Equal("M02", infos[DeviceInfoType.DriveType]);
                Assert.Equal(V100Profile.SerialNumber, infos[DeviceInfoType.DriveSerialNumber]);
                Assert.Equal(V100Profile.DriveName, infos[DeviceInfoType.DriveName]);
                Assert.Equal(V100Profile.ApplicationName, infos[DeviceInfoType.M_ApplicationName]);
                Assert.Equal("C-001", infos[DeviceInfoType.M_CustomerCode]);
                Assert.Equal("4711", infos[DeviceInfoType.M_SWPackageId]);
                Assert.Equal("12345", infos[DeviceInfoType.EnergyCounterValue]);
                Assert.Equal("kWh", infos[DeviceInfoType.EnergyCounterUnit]);
                Assert.Equal("CTRL-BOARD CB0001", infos[DeviceInfoType.M_ControlBoardLabel]);
                Assert.Equal("OPT-D1", infos[DeviceInfoType.M_SlotDName]);
                Assert.Equal("E0002", infos[DeviceInfoType.M_SlotESerial]);
                // Absent types show up as missing keys, not as null or empty values.
                Assert.False(infos.ContainsKey(DeviceInfoType.M_SlotCName));
                Assert.False(infos.ContainsKey(DeviceInfoType.M_Power1_BoardLabel));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void GetInfoReadsSingleTypesAndRefusesOthers()
        {
            var drive = _drive.Connect();
            try
            {
                Assert.Equal(V100Profile.DriveName, drive.DeviceInfo.GetInfo(DeviceInfoType.DriveName));
                Assert.Equal("kWh", drive.DeviceInfo.GetInfo(DeviceInfoType.EnergyCounterUnit));
                // Supported types read singly give the same values as the full list; M_UUID throws
                // NotImplementedException instead of returning an error.
                Assert.Throws<NotImplementedException>(() => drive.DeviceInfo.GetInfo(DeviceInfoType.M_UUID));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

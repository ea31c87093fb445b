/*
 * Builds an in-memory firmware zip and runs FirmwareUpdate.Execute against an SLoadDriveLink on a
 * fresh NxpProfile, then checks what the link's boot loader received. The archive helpers write an
 * ini, a loader S-record file and a firmware S-record file into a ZipArchive, rewind the stream
 * and wrap it in ZipFileArchive. The success test traces the sequence through reset count, loader
 * bytes, erased pools, firmware bytes, baud rates and package name; the refusal test checks that a
 * wrong syntax version or boot version stops the update before anything is flashed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Drive.Stub.Hmi;
using Drive.Stub.SLoad;
using GARDEZO.API;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Transport.SLoad;
using GARDEZO.Core.Transport.SLoad.Update;
using GARDEZO.Platform.IO.Compression;
using Xunit;

namespace GARDEZO.Tests.SLoad
{
    /// <summary>
    /// Firmware update of an NXP drive over S-Load: HMI checks and reset, the boot loader takes the loader,
    /// erases the pools the firmware names and takes the firmware, then the restarted drive gets the package name.
    /// </summary>
    public class FirmwareUpdateTests
    {
        private const string PackageName = "NXP00002V200";
        /// <summary>
        /// The link is created with this boot version, and the archive must name the same one for
        /// its firmware to be used.
        /// </summary>
        private const ushort BootVersion = 7;

        private static readonly byte[] LoaderCode = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// Forty bytes, 0xA0 to 0xC7, split into two 20-byte data records at 0x4000 and 0x4014 in
        /// the firmware file.
        /// </summary>
        private static readonly byte[] FirmwareCode = Enumerable.Range(0, 40).Select(i => (byte)(0xA0 + i)).ToArray();

        [Fact]
        public void FlashesTheFirmwareOfTheArchiveAndSetsThePackageName()
        {
            var profile = new NxpProfile();
            var link = new SLoadDriveLink(profile, BootVersion);
            var drive = API1.DeviceConnector.ConnectToDevice(link, TransportLayer.SLoadOverSerial);
            try
            {
                var phases = new List<FirmwareUpdatePhase>();
                // The two baud rates are expected to reach the boot loader in this order; the
                // progress callback collects each phase reported.
                var result = drive.FirmwareUpdate.Execute(Archive(BootVersion), PackageName, 115200, 230400,
                    (phase, done, total) => phases.Add(phase));

                Assert.True(result.Ok, result.Error.ToString());
                Assert.Equal(1, profile.Init.Resets);
                Assert.Equal(LoaderCode, link.Bootloader.Loader);
                // The archive's PoolErase "1,2" arrives at the boot loader as pools 0 and 1.
                Assert.Equal(new byte[] { 0, 1 }, link.Bootloader.ErasedPools);
                Assert.Equal(FirmwareCode, link.Bootloader.Firmware);
                Assert.Equal(new[] { 115200, 230400 }, link.Bootloader.BaudRates);
                // The link has left the boot loader once the update is done.
                Assert.False(link.InBootloader);
                Assert.Equal(PackageName, profile.Init.PackageName);
                // Distinct collapses repeated progress reports, leaving the phases in first-seen
                // order.
                Assert.Equal(new[] { FirmwareUpdatePhase.Loader, FirmwareUpdatePhase.ErasePool, FirmwareUpdatePhase.Firmware,
                    FirmwareUpdatePhase.PostUpdate }, phases.Distinct());
            }
            finally
            {
                API1.DeviceConnector.DisposeDevice(drive);
            }
        }

        [Fact]
        public void RefusesAnArchiveWithoutFirmwareForTheDrivesBootVersion()
        {
            var profile = new NxpProfile();
            var link = new SLoadDriveLink(profile, BootVersion);
            var drive = API1.DeviceConnector.ConnectToDevice(link, TransportLayer.SLoadOverSerial);
            try
            {
                // An archive of an older syntax is refused before anything is flashed.
                var older = drive.FirmwareUpdate.Execute(Archive(BootVersion, 1), PackageName, 115200, 115200,
                    (phase, done, total) => { });
                // Syntax version 1 fails with FirmwareFlash_UnknownVcnSyntaxVersion, and the drive
                // is never reset.
                Assert.False(older.Ok);
                Assert.Equal(ServiceError.FirmwareFlash_UnknownVcnSyntaxVersion, older.Error);
                Assert.Equal(0, profile.Init.Resets);

                // A boot version one above the link's finds no matching firmware, so loader and
                // firmware stay empty.
                var result = drive.FirmwareUpdate.Execute(Archive(BootVersion + 1), PackageName, 115200, 115200,
                    (phase, done, total) => { });

                Assert.False(result.Ok);
                Assert.Equal(ServiceError.FirmwareFlash_NoValidFirmwareFound, result.Error);
                Assert.Empty(link.Bootloader.Loader);
                Assert.Empty(link.Bootloader.Firmware);
            }
            finally
            {
                API1.DeviceConnector.DisposeDevice(drive);
            }
        }

        /// <summary>
        /// A firmware archive: the ini names one FIRMWARE section with its boot version, loader and firmware
        /// S-record files; the firmware's version block asks for pools 1 and 2 to be erased.
        /// </summary>
        private static IArchive Archive(int bootVersion, int syntaxVersion = 2)
        {
            // Sections2 names the one section; FIRMWARE_NXP gives the boot version and the two
            // S-record file names, which must match the zip entries added below.
            var ini = $"[Versions]\r\nSyntaxVersion={syntaxVersion}\r\n[Sections2]\r\nSection0=FIRMWARE_NXP\r\n"
                + $"[FIRMWARE_NXP]\r\nBootVersion={bootVersion}\r\nLoader=loader.s19\r\nFirmware=nxp00002v200.s19\r\n";
            var loader = new StringBuilder()
                .AppendLine(SRecord('0', 0, Encoding.ASCII.GetBytes("loader")))
                .AppendLine(SRecord('1', 0x1000, LoaderCode))
                .AppendLine(SRecord('9', 0x1000, new byte[0]));
            // Type 0 records carry text; between the records at Block.StartFirmware and
            // StartFirmware + 1 sits the PoolErase text at 0x0100, followed by two data records
            // and an S9 end record.
            var firmware = new StringBuilder()
                .AppendLine(SRecord('0', 0, Encoding.ASCII.GetBytes("firmware")))
                .AppendLine(SRecord('0', (uint)Block.StartFirmware, new byte[0]))
                .AppendLine(SRecord('0', 0x0100, Encoding.ASCII.GetBytes("PoolErase=\"1,2\"")))
                .AppendLine(SRecord('0', (uint)Block.StartFirmware + 1, new byte[0]))
                .AppendLine(SRecord('1', 0x4000, FirmwareCode.Take(20).ToArray()))
                .AppendLine(SRecord('1', 0x4014, FirmwareCode.Skip(20).ToArray()))
                .AppendLine(SRecord('9', 0x4000, new byte[0]));

            var zip = new MemoryStream();
            // leaveOpen is true, so disposing the ZipArchive writes the central directory but
            // keeps the MemoryStream usable.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                Add(archive, "firmware.ini", ini);
                Add(archive, "loader.s19", loader.ToString());
                Add(archive, "nxp00002v200.s19", firmware.ToString());
            }
            // Rewound so the archive is read from its start.
            zip.Position = 0;
            return new ZipFileArchive(zip);
        }

        private static void Add(ZipArchive archive, string name, string text)
        {
            // Disposing the writer flushes the text into the entry before the next entry is
            // created.
            using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
        }

        /// <summary>
        /// One Motorola S-record with a 2-byte address: count, address, data, one's complement checksum.
        /// </summary>
        private static string SRecord(char type, uint address, byte[] data)
        {
            // The count byte is data length plus 3, for two address bytes and the checksum, and
            // only the low 16 bits of the address are written: LoaderCode at 0x1000 gives 0B 10
            // 00.
            var bytes = new List<byte> { (byte)(data.Length + 3), (byte)(address >> 8), (byte)address };
            bytes.AddRange(data);
            // The checksum sums count, address and data, then keeps the low byte of the
            // complement: for the empty S9 at 0x1000, 0x03 + 0x10 + 0x00 = 0x13, giving 0xEC.
            var checksum = (byte)~bytes.Aggregate(0, (sum, b) => sum + b);
            // Convert.ToHexString gives uppercase hex, matching X2 for the checksum.
            return "S" + type + Convert.ToHexString(bytes.ToArray()) + checksum.ToString("X2");
        }
    }
}

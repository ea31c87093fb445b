/*
 * Runs the application update service against the NXP drive's in-memory VFS over CAN, with each
 * package built as a zip archive in memory. Tests that change the drive's records copy them first
 * and put them back in finally, because the fixture's profile is shared across the collection. The
 * checks cover a successful load, records written into two pools, refusal while the motor runs,
 * and refusal of a package whose firmware interface is newer than the drive's. A successful load
 * erases the old record, writes the new one, leaves OpenPool at -1 and resets the drive once.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Drive.Stub.Hmi.Nx;
using GARDEZO.Core.Common.Return;
using GARDEZO.Platform.IO.Compression;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Loading an application package (VCN) into the NXP drive: the library runs the package's VFS
    /// scripts against the drive's file system, after checking that the drive may take it.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiApplicationUpdateTests
    {
        /// <summary>
        /// Both addresses are in pool 1 and differ only in their fifth element. OldRecord is seeded
        /// before a load; NewRecord is where the package's default recorddata line lands.
        /// </summary>
        private static readonly string OldRecord = NxVfsObject.Address(1, 1, 1, 2, 1, 1, 1);
        private static readonly string NewRecord = NxVfsObject.Address(1, 1, 1, 2, 2, 1, 1);

        private readonly NxpDriveFixture _drive;

        public HmiApplicationUpdateTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void LoadsTheApplicationFromAnArchiveOverCan()
        {
            var vfs = _drive.Profile.DataModel.Vfs;
            // A copy is taken before any change so that Restore can return the shared VFS to its
            // earlier contents.
            var records = new Dictionary<string, byte[]>(vfs.Records);
            // Seeded here so the test can see the erase script remove it.
            vfs.Records[OldRecord] = new byte[] { 1, 2, 3 };
            // The reset count is read before connecting; the post-load script must raise it by
            // exactly one.
            var resets = _drive.Profile.Init.Resets;
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var result = drive.ApplicationUpdate.Execute(Package("5.00"));

                Assert.True(result.Ok);
                Assert.False(vfs.Records.ContainsKey(OldRecord));
                // The record holds the ASCII string, a zero terminator and then 0x1234 as two
                // bytes, high byte first: 0x12, then 0x34.
                Assert.Equal(Encoding.ASCII.GetBytes("MULTI\0\u0012\u0034"), vfs.Records[NewRecord]);
                Assert.Equal(-1, vfs.OpenPool);
                Assert.Equal(resets + 1, _drive.Profile.Init.Resets);
            }
            finally
            {
                Restore(vfs, records);
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void RecordsOfTwoPoolsLandEachInItsPool()
        {
            var vfs = _drive.Profile.DataModel.Vfs;
            var records = new Dictionary<string, byte[]>(vfs.Records);
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                var result = drive.ApplicationUpdate.Execute(Package("5.00",
                    "recorddata{{1,dcb+1,2,1,1,2,1},{\"MULTI\",0x1234}}\r\nrecorddata{{2,dcb+1,2,1,1,2,1},{\"POOL2\",0x5678}}\r\n"));

                Assert.True(result.Ok);
                Assert.Equal(Encoding.ASCII.GetBytes("MULTI\0\u0012\u0034"), vfs.Records[NewRecord]);
                // The second line's first element, 2, sends its record to pool 2, at an address
                // that differs from NewRecord only in its pool.
                Assert.Equal(Encoding.ASCII.GetBytes("POOL2\0\u0056\u0078"), vfs.Records[NxVfsObject.Address(2, 1, 1, 2, 2, 1, 1)]);
            }
            finally
            {
                Restore(vfs, records);
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void RunningMotorBlocksTheLoad()
        {
            var vfs = _drive.Profile.DataModel.Vfs;
            var records = new Dictionary<string, byte[]>(vfs.Records);
            vfs.Records[OldRecord] = new byte[] { 1, 2, 3 };
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // The motor is started through the same connection, so the update's pre-check sees
                // it running.
                drive.DeviceControl.StartMotor();

                var result = drive.ApplicationUpdate.Execute(Package("5.00"));

                Assert.False(result.Ok);
                Assert.Equal(ServiceError.ApplicationLoading_MotorRunning, result.Error);
                // The motor check comes before the erase script runs, so the seeded record
                // survives the refused load.
                Assert.True(vfs.Records.ContainsKey(OldRecord));
            }
            finally
            {
                // The motor is stopped in finally so a failed assertion cannot leave the shared
                // drive running for later tests.
                drive.DeviceControl.StopMotor();
                Restore(vfs, records);
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void NewerFirmwareInterfaceIsRefused()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // A 5.10 interface is refused while 5.00 loads in the other tests.
                var result = drive.ApplicationUpdate.Execute(Package("5.10"));

                Assert.False(result.Ok);
                Assert.Equal(ServiceError.ApplicationLoading_FwInterface_MisMatch, result.Error);
                // Nothing from the application script is written when the interface check fails.
                Assert.False(_drive.Profile.DataModel.Vfs.Records.ContainsKey(NewRecord));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        /// <summary>
        /// Clears and then refills the dictionary instead of assigning a new one, because the
        /// fixture holds this same Records instance.
        /// </summary>
        private static void Restore(NxVfsObject vfs, Dictionary<string, byte[]> records)
        {
            vfs.Records.Clear();
            foreach (var record in records)
            {
                vfs.Records[record.Key] = record.Value;
            }
        }

        /// <summary>
        /// A package for an NXP drive of the given firmware interface: its info file, the erase
        /// script, the application script (one record into pool 1 unless given) and the post-load
        /// script (reset).
        /// </summary>
        private static ZipFileArchive Package(string firmwareInterface,
            string application = "recorddata{{1,dcb+1,2,1,1,2,1},{\"MULTI\",0x1234}}\r\n")
        {
            // Keys are entry names in the archive. VCNINFO.INI names one application, its target
            // and the FW_ID that the refused-load test varies.
            var files = new Dictionary<string, string>
            {
                ["VCNINFO.INI"] = "[Applications]\r\nApplication1=MULTICTRL\r\n[MULTICTRL]\r\nTarget=NXP\r\nFW_ID=" + firmwareInterface + "\r\n",
                ["eraseAppl.vfs"] = "// erase the application pool\r\npoolerase{{1}}\r\n",
                ["MULTICTRL.vfs"] = application,
                ["_postLoadApp.vfs"] = "reset;\r\n"
            };
            var zip = new MemoryStream();
            // Setting leaveOpen to true keeps the MemoryStream usable after the archive is
            // disposed, and disposing the archive is what finishes the zip.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (var file in files)
                {
                    // Each entry's writer is disposed before the next entry is created, because a
                    // ZipArchive in Create mode allows only one open entry stream at a time.
                    using (var writer = new StreamWriter(archive.CreateEntry(file.Key).Open()))
                    {
                        writer.Write(file.Value);
                    }
                }
            }
            // The stream is rewound so that ZipFileArchive reads the finished zip from its start.
            zip.Position = 0;
            return new ZipFileArchive(zip);
        }
    }
}

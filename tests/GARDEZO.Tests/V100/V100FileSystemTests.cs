/*
 * Exercises the V100 file system over HMI/TCP and checks each change directly in the profile's
 * file store, not only through the API. All tests of the class share one drive, so the write test
 * removes what it creates. The refusal test checks that the firmware file stays at 600 bytes.
 */
using System.Linq;
using System.Text;
using Drive.Stub.Hmi.V100;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// The V100 drive's file system through its file object: list, read, write, delete and
    /// directories.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100FileSystemTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100FileSystemTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ListsDirectory()
        {
            var drive = _drive.Connect();
            try
            {
                Assert.True(drive.FileSystem.GetDirList("/", out var list));

                var system = list.Single(entry => entry.Name == "system");
                // Attributes are flags, so entries are tested by masking: system is a directory,
                // readme.txt is writable, and its size equals the length of its text.
                Assert.True((system.Attribute & DirectoryEntryAttribute.Directory) != 0);
                var readme = list.Single(entry => entry.Name == "readme.txt");
                Assert.Equal((uint)"V100 stand-in drive".Length, readme.Size);
                Assert.True((readme.Attribute & DirectoryEntryAttribute.Write) != 0);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadsFileInChunks()
        {
            var drive = _drive.Connect();
            try
            {
                // The firmware file is 600 bytes, and the read has to return exactly the bytes the
                // store holds, across however many chunks the transfer needs.
                Assert.True(drive.FileSystem.GetFile(V100Profile.FirmwarePath, out var content));

                Assert.Equal(_drive.Profile.Files.File(V100Profile.FirmwarePath), content);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void WritesMakesDirectoryAndDeletes()
        {
            var drive = _drive.Connect();
            try
            {
                // 500 bytes of 'x'. The directory is made first so the file has a place to go, and
                // the file is deleted before the directory is removed.
                var content = Encoding.UTF8.GetBytes(new string('x', 500));
                Assert.True(drive.FileSystem.MakeDirectory("/backup"));
                Assert.True(drive.FileSystem.SendFile("/backup/params.txt", content));
                Assert.Equal(content, _drive.Profile.Files.File("/backup/params.txt"));

                Assert.True(drive.FileSystem.DeleteFile("/backup/params.txt"));
                Assert.Null(_drive.Profile.Files.File("/backup/params.txt"));
                Assert.True(drive.FileSystem.RemoveDirectory("/backup"));
                Assert.False(_drive.Profile.Files.IsDirectory("/backup"));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ReadOnlyMissingAndExistingPathsAreRefused()
        {
            var drive = _drive.Connect();
            try
            {
                // Each refusal is a false return, not an exception: writing the read-only
                // firmware, reading a missing file, and making or removing the existing /system
                // directory.
                Assert.False(drive.FileSystem.SendFile(V100Profile.FirmwarePath, new byte[] { 1 }));
                Assert.Equal(600, _drive.Profile.Files.File(V100Profile.FirmwarePath).Length);
                Assert.False(drive.FileSystem.GetFile("/missing.txt", out _));
                Assert.False(drive.FileSystem.MakeDirectory("/system"));
                Assert.False(drive.FileSystem.RemoveDirectory("/system"));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

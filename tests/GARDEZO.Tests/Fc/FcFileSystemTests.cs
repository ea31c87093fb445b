using System.Linq;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// The file system: the directory is file id 0, and a file is fetched by its place in it, in
    /// bursts of file telegrams with CRC.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcFileSystemTests
    {
        private readonly FcDriveFixture _drive;

        public FcFileSystemTests(FcDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void ListsTheDirectory()
        {
            var drive = Connect.OverTcp();
            try
            {
                Assert.True(drive.FileSystem.GetDirList(".", out var list));
                Assert.Equal(new[] { ".", "AlarmLog.txt", "Backup.bin" }, list.Select(e => e.Name));
                Assert.Equal((uint)_drive.Table.GetFile(2).Length, list[2].Size);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void GetsAFileOfSeveralBurstsOverASerialLink()
        {
            var drive = Connect.OverSerial(_drive.Table);
            try
            {
                // 3000 bytes: a full burst of ten 248-byte telegrams, then a short one.
                Assert.True(drive.FileSystem.GetFile("Backup.bin", out var file));
                Assert.Equal(_drive.Table.GetFile(2), file);

                Assert.False(drive.FileSystem.GetFile("Missing.bin", out _));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ATelegramLostInsideABurstIsAskedForAgain()
        {
            var drive = Connect.OverTcp();
            try
            {
                lock (_drive.Table.SyncRoot)
                {
                    _drive.Table.LostFileTelegram = 2;
                }

                Assert.True(drive.FileSystem.GetFile("Backup.bin", out var file));
                Assert.Equal(_drive.Table.GetFile(2), file);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}

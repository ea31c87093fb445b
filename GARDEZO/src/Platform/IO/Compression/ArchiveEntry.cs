using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.Platform.IO.Compression
{
    /// <summary>
    /// One file of an archive: its path inside the archive and its whole content.
    /// </summary>
    public class ArchiveEntry : IArchiveEntry
    {
        public ArchiveEntry(string pathInArchive, byte[] content)
        {
            PathInArchive = pathInArchive;
            Content = content;
        }

        public string PathInArchive { get; }

        public byte[] Content { get; }
    }
}

using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.Device.NXBase.Drive.Application
{
    /// <summary>
    /// File provider used for VFS library.
    /// </summary>
    public class VfsFileProvider : IVfsFileProvider
    {
        private readonly IArchive _archive;

        public VfsFileProvider(IArchive archive)
        {
            _archive = archive;
        }

        /// <summary>
        /// Gets the entry.
        /// </summary>
        /// <param name="fileName">name of the file</param>
        /// <returns>entry</returns>
        public byte[] GetEntry(string fileName)
        {
            // Include file names from scripts are looked up as entries in the archive.
            return _archive.GetEntry(fileName).Content;
        }
    }
}

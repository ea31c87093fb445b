/*
 * Opens files through System.IO.File, converting the platform's own FileMode and FileAccess values
 * into the System.IO enums.
 */
using System.IO;
using GARDEZO.Core.Platform.IO;

namespace GARDEZO.Platform.IO
{
    public class FileFactory : IFileFactory
    {
        public Stream Open(string filePath, GARDEZO.Core.Platform.IO.FileMode fileMode, GARDEZO.Core.Platform.IO.FileAccess fileAccess)
        {
            // The casts map by number, so the core enums must keep the same values as
            // System.IO.FileMode and FileAccess.
            return File.Open(filePath, (System.IO.FileMode) fileMode, (System.IO.FileAccess) fileAccess);
        }

        public Stream Open(string filePath, GARDEZO.Core.Platform.IO.FileMode fileMode)
        {
            return File.Open(filePath, (System.IO.FileMode)fileMode);
        }
    }
}

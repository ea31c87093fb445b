/*
 * Stores app files under a fixed subfolder of the personal folder, manages the temp folder, lists
 * metadata files and packs text into a length-prefixed GZip format. Reads and folder listings
 * resolve relative names against the personal folder plus FolderName. Both write methods add a
 * numeric suffix so no existing file is overwritten. CreateDirectoryAsync has to run before
 * GetAllDirectoryFilesAsync or GetMetadataFilesAsync, which throw when the folder is missing.
 * CompressFile and DecompressFile form a pair: the first four bytes hold the uncompressed length.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WLCP.Core.Files;
using WLCP.Core.Logger;

namespace WLCP.Android.Adapter.Files
{
    public class AndroidFileService : IFileService
    {
        /// <summary>
        /// Receives error logs from the path lookups and debug logs from reads and folder creation.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// The trailing slash lets a file name be appended directly, e.g. "MyDriveConnect/" +
        /// "a.bin" gives "MyDriveConnect/a.bin" under the personal folder.
        /// </summary>
        private const string FolderName = "MyDriveConnect/";
        /// <summary>
        /// IsMetadataFile treats any file name beginning with this prefix as a metadata file.
        /// </summary>
        private const string MetadataIdentifier = "metadata";

        public AndroidFileService(ILoggerFactory loggerFactory)
        {
            if (loggerFactory == null)
                throw new ArgumentNullException(nameof(loggerFactory));

            _logger = loggerFactory.Create(nameof(AndroidFileService), true);
        }

        public Task<string> GetFileDirectoryPathAsync()
        {
            try
            {
                // A failure is logged and returned as a null path, not thrown, so callers that
                // combine this path have to handle null.
                var returnValue = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                return Task.FromResult(returnValue);
            }
            catch (Exception e)
            {
                _logger.Error($"GetFileDirectoryPathAsync: {e.GetType()} {e.Message}\n{e.StackTrace}");
                return Task.FromResult<string>(null);
            }
        }

        public Task<string> GetTempFileDirectoryPathAsync()
        {
            var filesPath = Path.GetTempPath();

            // An existing temp folder is returned at once; otherwise it is created, and a failure
            // to create it yields null.
            if (Directory.Exists(filesPath))
                return Task.FromResult(filesPath);

            try
            {
                Directory.CreateDirectory(filesPath);
                return Task.FromResult(filesPath);
            }
            catch (Exception e)
            {
                _logger.Error($"GetTempFileDirectoryPathAsync: {e.GetType()} {e.Message}\n{e.StackTrace}");
                return Task.FromResult<string>(null);
            }
        }

        public Task<byte[]> ReadFileAsync(string path)
        {
            // GetFileDirectoryPathAsync returns an already completed task, so .Result does not
            // wait; e.g. path "metadata1" resolves to <personal>/MyDriveConnect/metadata1.
            var absolutePath = Path.Combine(GetFileDirectoryPathAsync().Result, FolderName + path);

            _logger.Debug($"{absolutePath}");

            // A missing file is reported before the try block, so it surfaces as
            // FileNotFoundException rather than the wrapped IOException below.
            if (!File.Exists(absolutePath))
                throw new FileNotFoundException();

            try
            {
                return Task.FromResult(File.ReadAllBytes(absolutePath));
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public Task WriteFileAsync(string path, byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new InvalidDataException("dataBytes is null");

            // The stored name always ends in a counter starting at 0: "data" is saved as data0, or
            // as data1 if data0 exists, and so on. The chosen name is not returned, so callers
            // cannot learn which suffix was used.
            var i = 0;
            var directory = GetFileDirectoryPathAsync().Result;
            var absolutePath = Path.Combine(directory, $"{FolderName}{path}{i}");

            while (File.Exists(absolutePath))
            {
                i++;
                absolutePath = Path.Combine(directory, $"{FolderName}{path}{i}");
            }

            try
            {
                File.WriteAllBytes(absolutePath, dataBytes);
                // The bool result only serves as an already completed Task.
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public Task RemoveFileAsync(string path)
        {
            // Unlike ReadFileAsync, the path is used exactly as given and is not combined with the
            // personal folder or FolderName.
            if (string.IsNullOrEmpty(path))
                throw new IOException();

            if (!File.Exists(path))
                throw new FileNotFoundException();

            try
            {
                File.Delete(path);
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public async Task CreateDirectoryAsync()
        {
            // The folder is created only when it is absent; an existing folder is only logged.
            var locA = Path.Combine(await GetFileDirectoryPathAsync(), FolderName);

            if (!Directory.Exists(locA))
            {
                try
                {
                    Directory.CreateDirectory(locA);
                    _logger.Debug($"File created with name {locA}");
                }
                catch (Exception e)
                {
                    throw new IOException(e.Message, e);
                }
            }
            else
            {
                _logger.Debug($"CreateDirectoryAsync: Directory {locA} already exists");
            }
        }

        public Task ClearTempFilesAsync()
        {
            var filePath = Path.GetTempPath();
            string[] files;

            try
            {
                // Only a failure to list the files is wrapped as IOException.
                files = Directory.GetFiles(filePath);
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }

            // Only top-level files are deleted and subfolders are left alone. An exception from
            // File.Delete propagates as is and stops the loop, so the remaining files stay.
            foreach (var f in files)
            {
                File.Delete(f);
            }

            return Task.FromResult(true);
        }

        public Task<string[]> GetSubdirectoriesAsync(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath))
                throw new FileNotFoundException();

            try
            {
                // Returns full paths of the immediate subfolders only, not nested ones.
                return Task.FromResult(Directory.GetDirectories(directoryPath));
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public async Task<string[]> GetAllDirectoryFilesAsync()
        {
            var absolutePath = Path.Combine(await GetFileDirectoryPathAsync(), FolderName);

            // When CreateDirectoryAsync has not run yet, the folder is missing and the method
            // throws instead of returning an empty array.
            if (Directory.Exists(absolutePath))
            {
                return Directory.GetFiles(absolutePath);
            }

            _logger.Debug("No path with name exists");
            throw new IOException("Directory not found");
        }

        public async Task<System.Collections.Generic.IList<string>> GetMetadataFilesAsync()
        {
            var files = await GetAllDirectoryFilesAsync();
            // Filtering is by the name after the last "/", so folder names in the path do not
            // affect the match.
            return files.Where(IsMetadataFile).ToList();
        }

        public string GetFileNameFromPath(string path)
        {
            // Only "/" counts as a separator. With no "/" present, LastIndexOf returns -1, +1
            // gives 0 and the whole string comes back; e.g. "a/b/metadata_x" gives "metadata_x".
            return path.Substring(path.LastIndexOf("/", System.StringComparison.Ordinal) + 1);
        }

        private bool IsMetadataFile(string path)
        {
            var fileName = GetFileNameFromPath(path);
            // The ordinal comparison is case-sensitive, so "Metadata1" does not count as a
            // metadata file.
            return fileName.StartsWith(MetadataIdentifier, System.StringComparison.Ordinal);
        }

        public byte[] CompressFile(string data)
        {
            var bytes = Encoding.UTF8.GetBytes(data);

            using (var fileStream = new MemoryStream())
            {
                // leaveOpen keeps the MemoryStream usable after the GZipStream is disposed.
                // Disposing the GZipStream writes the final compressed block, so the stream has to
                // be read only after this block ends.
                using (var gZipStream = new GZipStream(fileStream, CompressionMode.Compress, true))
                {
                    gZipStream.Write(bytes, 0, bytes.Length);
                }

                fileStream.Position = 0;
                var compressedData = new byte[fileStream.Length];
                fileStream.Read(compressedData, 0, compressedData.Length);

                // Layout is [4-byte uncompressed length][gzip data]; e.g. "héllo" is 6 UTF-8
                // bytes, so the prefix holds 6. BitConverter writes in the machine's byte order.
                var gZipBuffer = new byte[compressedData.Length + 4];
                System.Buffer.BlockCopy(compressedData, 0, gZipBuffer, 4, compressedData.Length);
                System.Buffer.BlockCopy(System.BitConverter.GetBytes(bytes.Length), 0, gZipBuffer, 0, 4);

                return gZipBuffer;
            }
        }

        public string DecompressFile(byte[] data)
        {
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    // The prefix sets the output buffer size, so it must match what CompressFile
                    // wrote.
                    var dataLength = System.BitConverter.ToInt32(data, 0);

                    // Only the gzip part after the 4-byte prefix goes into the stream that is
                    // decompressed.
                    memoryStream.Write(data, 4, data.Length - 4);

                    var buffer = new byte[dataLength];

                    memoryStream.Position = 0;

                    using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                    {
                        var offset = 0;
                        int read;
                        // Read can return fewer bytes than requested, so the loop runs until the
                        // buffer is full or the stream ends. If the data yields fewer bytes than
                        // the prefix states, the rest of the buffer stays zero and decodes as NUL
                        // characters.
                        while (offset < buffer.Length && (read = gZipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                        {
                            offset += read;
                        }
                    }

                    var unzippedString = Encoding.UTF8.GetString(buffer);

                    return unzippedString;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, such as an array shorter than 4 bytes, a negative length or corrupt
                // gzip data, becomes an empty string, which callers cannot tell apart from empty
                // text.
                _logger.Error("Could not decompress file", ex);
                return string.Empty;
            }
        }

        public async Task<string> WriteFileToPathAsync(string path, byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new InvalidDataException("dataBytes is null");

            var i = 0;
            // The path is used as an absolute base with the same counter suffix as WriteFileAsync,
            // e.g. "/x/log" becomes "/x/log0". Path.Combine with a single argument returns it
            // unchanged.
            var fullFilePath = Path.Combine($"{path}{i}");

            while (File.Exists(fullFilePath))
            {
                i++;
                fullFilePath = Path.Combine($"{path}{i}");
            }

            try
            {
                File.WriteAllBytes(fullFilePath, dataBytes);
                // Unlike WriteFileAsync, the chosen suffixed path is returned to the caller.
                return fullFilePath;
            }
            catch (Exception e)
            {
                throw new IOException(e.Message, e);
            }
        }
    }
}

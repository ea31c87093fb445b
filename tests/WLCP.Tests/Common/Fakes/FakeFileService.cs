using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WLCP.Core.Files;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android AndroidFileService, with the same rules over a folder of its own:
    /// files live in "MyDriveConnect/" under Root; a write appends a counter to the name (0, 1, …)
    /// so nothing is overwritten; names starting with "metadata" are metadata files; remove takes a
    /// full path; compressed data is a 4-byte length then gzip.
    /// </summary>
    public class FakeFileService : IFileService
    {
        private const string FolderName = "MyDriveConnect/";

        public FakeFileService(string root)
        {
            Root = root;
            TempDirectory = Path.Combine(root, "temp");
            Directory.CreateDirectory(TempDirectory);
        }

        public string Root { get; }

        public string TempDirectory { get; }

        public Task<string> GetFileDirectoryPathAsync() => Task.FromResult(Root);

        public Task<string> GetTempFileDirectoryPathAsync() => Task.FromResult(TempDirectory);

        public Task<byte[]> ReadFileAsync(string path)
        {
            var absolutePath = Path.Combine(Root, FolderName + path);
            if (!File.Exists(absolutePath))
                throw new FileNotFoundException();
            return Task.FromResult(File.ReadAllBytes(absolutePath));
        }

        public Task WriteFileAsync(string path, byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new InvalidDataException("dataBytes is null");
            var i = 0;
            while (File.Exists(Path.Combine(Root, $"{FolderName}{path}{i}")))
                i++;
            File.WriteAllBytes(Path.Combine(Root, $"{FolderName}{path}{i}"), dataBytes);
            return Task.CompletedTask;
        }

        public Task<string> WriteFileToPathAsync(string path, byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new InvalidDataException("dataBytes is null");
            var i = 0;
            while (File.Exists($"{path}{i}"))
                i++;
            File.WriteAllBytes($"{path}{i}", dataBytes);
            return Task.FromResult($"{path}{i}");
        }

        public Task RemoveFileAsync(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new IOException();
            if (!File.Exists(path))
                throw new FileNotFoundException();
            File.Delete(path);
            return Task.CompletedTask;
        }

        public Task CreateDirectoryAsync()
        {
            Directory.CreateDirectory(Path.Combine(Root, FolderName));
            return Task.CompletedTask;
        }

        public Task ClearTempFilesAsync()
        {
            foreach (var f in Directory.GetFiles(TempDirectory))
                File.Delete(f);
            return Task.CompletedTask;
        }

        public Task<string[]> GetSubdirectoriesAsync(string directoryPath) => Task.FromResult(Directory.GetDirectories(directoryPath));

        public Task<string[]> GetAllDirectoryFilesAsync()
        {
            var absolutePath = Path.Combine(Root, FolderName);
            if (!Directory.Exists(absolutePath))
                throw new IOException("Directory not found");
            return Task.FromResult(Directory.GetFiles(absolutePath));
        }

        public async Task<IList<string>> GetMetadataFilesAsync()
        {
            return (await GetAllDirectoryFilesAsync()).Where(p => GetFileNameFromPath(p).StartsWith("metadata", StringComparison.Ordinal)).ToList();
        }

        public string GetFileNameFromPath(string path) => path.Substring(path.LastIndexOf("/", StringComparison.Ordinal) + 1);

        public byte[] CompressFile(string data)
        {
            var bytes = Encoding.UTF8.GetBytes(data);
            using (var stream = new MemoryStream())
            {
                stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                    gzip.Write(bytes, 0, bytes.Length);
                return stream.ToArray();
            }
        }

        public string DecompressFile(byte[] data)
        {
            try
            {
                var buffer = new byte[BitConverter.ToInt32(data, 0)];
                using (var gzip = new GZipStream(new MemoryStream(data, 4, data.Length - 4), CompressionMode.Decompress))
                {
                    var offset = 0;
                    int read;
                    while (offset < buffer.Length && (read = gzip.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }
                return Encoding.UTF8.GetString(buffer);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}

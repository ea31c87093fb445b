// Stands in for the Xam.Plugin.FilePicker package (Plugin.FilePicker): the "picked" file comes from a folder named by a setting.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Host;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker
{
    /// <summary>Access to the file picker.</summary>
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new FilePickerImplementation();

        /// <summary>
        /// Picks Device.FilePickerFile (ANDROID_STUB_PICK_FILE) if set, else the newest file of
        /// Device.FilePickerDirectory (by default the Download folder of shared storage); with no
        /// file the user has cancelled and the result is null.
        /// </summary>
        private sealed class FilePickerImplementation : IFilePicker
        {
            public Task<FileData> PickFile(string[] allowedTypes = null)
            {
                var folder = Device.FilePickerDirectory ?? Path.Combine(Device.ExternalStorageDirectory, "Download");
                var named = Environment.GetEnvironmentVariable("ANDROID_STUB_PICK_FILE");
                string path = null;
                if (!string.IsNullOrEmpty(named))
                    path = Path.Combine(folder, named);
                else if (Directory.Exists(folder))
                    path = new DirectoryInfo(folder).GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()?.FullName;
                return Task.FromResult(path != null && File.Exists(path) ? new FileData(path) : null);
            }
        }
    }
}

namespace Plugin.FilePicker.Abstractions
{
    /// <summary>Lets the user pick a file.</summary>
    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }

    /// <summary>A picked file.</summary>
    public class FileData
    {
        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
        }

        public string FileName { get; }

        public string FilePath { get; }

        public Stream GetStream() => File.OpenRead(FilePath);
    }
}

using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.Platform.IO.Compression
{
    /// <summary>
    /// An archive read from a zip file (a VCN application package or a firmware package). The
    /// entries are held in memory, so adding and removing entries does not change the file.
    /// </summary>
    public class ZipFileArchive : IArchive
    {
        private readonly Dictionary<string, IArchiveEntry> _entries = new Dictionary<string, IArchiveEntry>();

        public ZipFileArchive(Stream zipStream)
        {
            using (var zip = new ZipArchive(zipStream, ZipArchiveMode.Read, true))
            {
                ArchiveComment = zip.Comment;
                foreach (var zipEntry in zip.Entries)
                {
                    using (var content = new MemoryStream())
                    using (var entryStream = zipEntry.Open())
                    {
                        entryStream.CopyTo(content);
                        AddEntry(zipEntry.FullName, content.ToArray());
                    }
                }
            }
        }

        public string ArchiveComment { get; }

        /// <summary>
        /// Entry names are matched exactly, case included; null when there is no such entry.
        /// </summary>
        public IArchiveEntry GetEntry(string pathInArchive)
        {
            return _entries.TryGetValue(pathInArchive, out var entry) ? entry : null;
        }

        public bool AddEntry(IArchiveEntry entry)
        {
            if (_entries.ContainsKey(entry.PathInArchive))
            {
                return false;
            }
            _entries[entry.PathInArchive] = entry;
            return true;
        }

        public bool AddEntry(string pathInArchive, byte[] entryContent)
        {
            return AddEntry(new ArchiveEntry(pathInArchive, entryContent));
        }

        public void RemoveEntry(string pathInArchive)
        {
            _entries.Remove(pathInArchive);
        }

        public IList<string> GetEntryList()
        {
            return _entries.Keys.ToList();
        }
    }
}

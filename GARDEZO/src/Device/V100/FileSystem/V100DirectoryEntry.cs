/*
 * Parses one space-separated directory listing line into a name, a size and attribute flags.
 * Column 0 is the name and column 1 is a decimal size that uint.Parse must accept. Any further
 * columns are searched for R, H, W and "<DIR>".
 */
using System;
using GARDEZO.Core.Common.FileSystem;

namespace GARDEZO.Device.V100.FileSystem
{
    public class V100DirectoryEntry : IDirectoryEntry
    {
        public V100DirectoryEntry(string rawEntry)
        {
            var columns = rawEntry.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            
            Name = columns[0];
            Size = uint.Parse(columns[1]);

            // Each extra column can set several flags at once. A "<DIR>" column also contains R,
            // so it sets Read as well as Directory.
            for (var i = 2; i < columns.Length; i++)
            {
                var attrib = columns[i];
                if (attrib.Contains("R"))
                {
                    Attribute |= DirectoryEntryAttribute.Read;
                }

                if (attrib.Contains("H"))
                {
                    Attribute |= DirectoryEntryAttribute.Hidden;
                }

                if (attrib.Contains("W"))
                {
                    Attribute |= DirectoryEntryAttribute.Write;
                }

                if (attrib.Contains("<DIR>"))
                {
                    Attribute |= DirectoryEntryAttribute.Directory;
                }
            }
        }

        #region Implementation of IDirectoryEntry

        public string Name { get; private set; }

        public uint Size { get; private set; }

        public DirectoryEntryAttribute Attribute  { get; private set; }

        #endregion
    }
}

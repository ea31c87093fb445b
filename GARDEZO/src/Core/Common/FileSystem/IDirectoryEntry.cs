/*
 * One directory listing entry: name, size as uint, and attribute flags.
 */
using System;

namespace GARDEZO.Core.Common.FileSystem
{
    public interface IDirectoryEntry
    {
        string Name { get; }

        uint Size { get; }

        DirectoryEntryAttribute Attribute { get; }
    }
}

/*
 * Directory entry flags; Read is 0, and Directory (3) equals Hidden | Write numerically.
 */
using System;

namespace GARDEZO.Core.Common.FileSystem
{
    [Flags]
    public enum DirectoryEntryAttribute
    {
        Read = 0,
        Hidden = (1 << 0),
        Write = (1 << 1),
        Directory = 3
    }
}

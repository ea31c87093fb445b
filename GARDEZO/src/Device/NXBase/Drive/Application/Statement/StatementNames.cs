/*
 * Lowercase statement keywords. "pool" is a prefix of "poolerase" and "record" a prefix of
 * "recorddata", so any prefix match must test the longer names first.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    internal static class StatementNames
    {
        public const string Dir         = "dir";
        public const string File        = "file";
        public const string PoolErase   = "poolerase";
        public const string Reset       = "reset";
        public const string Pool        = "pool";

        public const string Record      = "record";
        public const string RecordData  = "recorddata";
    }
}

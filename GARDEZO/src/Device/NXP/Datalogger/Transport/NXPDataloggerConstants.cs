/*
 * Gathers the fixed numbers of the NXP datalogger transport in nested static classes, so each is
 * read as NXPDataloggerConstants.Group.Name. The groups cover the signal count and block size,
 * command bytes, command types, error codes, flags, modes and version numbers.
 */
namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    public static class NXPDataloggerConstants
    {
        public const int NumberOfSignals = 8;
        public const int MaxMemDumpBlockSize = 251;
        /// <summary>
        /// Holds 8, the same value as NumberOfSignals and Command.SetDownloadStatusComplete, so a
        /// raw 8 alone cannot tell these apart.
        /// </summary>
        public const int GetMemDumpData = 8;

        public static class Command
        {
            /// <summary>
            /// Command values are bytes and skip 1, 3 and 6.
            /// </summary>
            public const byte ReloadDatalogger = 2;
            public const byte GetDataloggerTrigInfoFromRam = 4;
            public const byte GetDataloggerHeader = 5;
            public const byte SetDataloggerHeader = 7;
            public const byte SetDownloadStatusComplete = 8;
            public const byte ForceDataloggerTrig = 9;
            public const byte GetDataloggerTrigInfoFromFlash = 10;
            public const byte GetDataloggerFlashInfo = 11;
            public const byte GetDataloggerVersion = 12;
        }

        public static class CommandType
        {
            public const byte SetDataLogger = 200;
            public const byte GetDataLog = 13;
            public const byte SetLongDataLogger = 202;
            public const byte GetLongDataLog = 16;
        }

        public static class DataloggerTriggerInfoReadingError
        {
            /// <summary>
            /// These errors take the top three byte values, 253 to 255.
            /// </summary>
            public const int InvalidHistoryNumber = 253;
            public const int FlashBufferIsCurrentlyBeingWrittenTo = 254;
            public const int FlashBufferIsEmpty = 255;
        }

        public static class Flags
        {
            /// <summary>
            /// FlashBlock 0x0a (binary 1010) does not contain the Block bit 0x04 (0100), so a test
            /// of flags &amp; Block gives 0 for a value of exactly FlashBlock.
            /// </summary>
            public const int Block = 0x04;
            public const int FlashBlock = 0x0a;
        }

        public static class LongDataloggerError
        {
            /// <summary>
            /// Codes count down one by one from 0xff (255) to 0xf7 (247).
            /// </summary>
            public const int GenericError = 0xff;
            public const int ErasingFlash = 0xfe;
            public const int UploadingData = 0xfd;
            public const int UnsupportedVersion = 0xfc;
            public const int FailedToStopLogging = 0xfb;
            public const int MissingLicense = 0xfa;
            public const int InvalidSignalSettings = 0xf9;
            public const int InvalidDataloggerSettings = 0xf8;
            public const int NotFound = 0xf7;
        }

        public static class Mode
        {
            public const int Print = 0;
            public const int File = 1;
            public const int File2 = 2;
            public const int Buffer = 3;
        }

        public static class Version
        {
            /// <summary>
            /// v0, v1 and v2 are int while the request and header numbers are uint, so comparing
            /// across the two groups promotes both sides to long. RequestLongTrigV120 holds the
            /// same 120 as v2.
            /// </summary>
            public const int v0 = 92;
            public const int v1 = 118;
            public const int v2 = 120;

            public const uint RequestTrigV164 = 164;
            public const uint RequestLongTrigV120 = 120;
            public const uint HeaderV108 = 108;
            public const uint HeaderLongV64 = 64;
        }
    }
}

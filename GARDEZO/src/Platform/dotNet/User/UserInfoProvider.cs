/*
 * Holds user settings: the language number and three debug-logging switches. It also supplies a
 * fixed relative folder for the permanent cache.
 */
using GARDEZO.Core.Common.Info;


namespace GARDEZO.Platform.dotNet.User
{
    public class UserInfoProvider : IUserInfoProvider, ILanguageNumberProvider
    {
        public UserInfoProvider()
        {
            ProtocolDebugLoggingEnabled = false;
        }

        /// <summary>
        /// The getter is private, so outside code reads the language only through
        /// GetSystemLanguage; it stays 0 until it is set.
        /// </summary>
        public short LanguageNumber { private get; set; }


        public short GetSystemLanguage()
        {
            return LanguageNumber;
        }

        public bool CacheDebugLoggingEnabled { get; set; }

        public bool DataLinkDebugLoggingEnabled { get; set; }

        public bool ProtocolDebugLoggingEnabled { get; set; }

        /// <summary>
        /// This relative path is resolved against the process's working directory, and it ends with
        /// a backslash.
        /// </summary>
        public string PermanentCachePath { get { return @"..\..\..\GARDEZO.Tests\TestData\"; } }
    }
}

/*
 * Read-write user-info and language provider. GetSystemLanguage returns whatever LanguageNumber
 * holds, which is 100 unless changed, and the logging flags are public settable properties.
 */
using GARDEZO.Core.Common.Info;

namespace GARDEZO.API.Common
{
	public class UserInfoProvider : IUserInfoProvider, ILanguageNumberProvider
    {
        public UserInfoProvider()
        {
            ProtocolDebugLoggingEnabled = false;

            LanguageNumber = 100;
        }

        #region ILanguageNumberProvider members

        public short LanguageNumber { get; set; }

        public short GetSystemLanguage()
        {
            return LanguageNumber;
        }

        #endregion

        #region IUserInfoProvider members

        public bool CacheDebugLoggingEnabled { get; set; }

        public bool ProtocolDebugLoggingEnabled { get; set; }

        public bool DataLinkDebugLoggingEnabled { get; set; }

        /// <summary>
        /// Settable only inside this class, and the constructor leaves it null.
        /// </summary>
        public string PermanentCachePath { get; private set; }

        #endregion
    }
}

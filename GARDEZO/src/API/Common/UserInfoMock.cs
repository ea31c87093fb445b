/*
 * Internal provider that always answers language number 100. No property is ever assigned, so
 * every logging flag stays false and the cache path stays null.
 */
using GARDEZO.Core.Common.Info;

namespace GARDEZO.API.Common
{
	internal class UserInfoMock : IUserInfoProvider, ILanguageNumberProvider
	{
		public short GetSystemLanguage()
		{
			return 100;
		}

		public bool CacheDebugLoggingEnabled { get; private set; }

		public bool ProtocolDebugLoggingEnabled { get; private set; }

		public bool DataLinkDebugLoggingEnabled { get; private set; }

		public string PermanentCachePath { get; private set; }
	}
}

using GARDEZO.Core.Safety;

namespace GARDEZO.API.Common
{
	public class Utils
	{
		public IConfigurationDataContainer CreateConfigurationContainer(byte[] data = null, bool initDefaults = false, int offset = 0)
		{
			// The global:: prefix pins the lookup to the root GARDEZO namespace.
			return global::GARDEZO.IoC.DeviceConnector.Utils.CreateConfigurationContainer(data, initDefaults, offset);
		}

		public System.Version DefaultContainVersion => global::GARDEZO.IoC.DeviceConnector.Utils.DefaultContainVersion;
	}
}

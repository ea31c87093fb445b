/*
 * Immutable pair of payload bytes and one object-type byte; the array is stored by reference, not
 * copied.
 */
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.MonitorBus
{
	public class MonitorBusMessageWrapper : IDeviceProtocolMessage
	{
		private readonly byte[] _data;
		private readonly byte _objectType;

		public MonitorBusMessageWrapper(byte[] data, byte objectType)
		{
			_data = data;
			_objectType = objectType;
		}

		public byte[] Data
		{
			get { return _data; }
		}

		public byte Object
		{
			get { return _objectType; }
		}
	}
}

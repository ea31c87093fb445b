/*
 * Carries protocol timing, retry and size limits that are fixed by the constructor. The properties
 * are readable through IProtocolSettings but can only be set from inside the class.
 */
using GARDEZO.Core.Common.Communication;

namespace GARDEZO.API.Common
{
	public class ProtocolSettings : IProtocolSettings
	{
		/// <summary>
		/// Every argument is optional. The defaults include a message timeout of 4000, a resend
		/// timeout of 200 with 5 resends, and 512 for both the message and block data sizes.
		/// </summary>
		public ProtocolSettings(uint connectingTimeout = 30000u, uint messageTimeout = 4000u, uint resendTimeout = 200u, byte resendCount = 5, uint idleDelay = 1u, uint timerTick = 10u, uint maxMessageDataSize = 512u, uint maxBlockDataSize = 512u, uint maxBlockDataSizForNx = 32u)
		{
			ConnectingTimeout = connectingTimeout;
			MessageTimeout = messageTimeout;
			ResendTimeout = resendTimeout;
			ResendCount = resendCount;
			IdleDelay = idleDelay;
			TimerTick = timerTick;
			MaxMessageDataSize = maxMessageDataSize;
			MaxBlockDataSize = maxBlockDataSize;
			MaxBlockDataSizForNx = maxBlockDataSizForNx;
		}

		public uint ConnectingTimeout { get; private set; }

		public uint MessageTimeout { get; private set; }

		public uint ResendTimeout { get; private set; }

		public byte ResendCount { get; private set; }

		public uint IdleDelay { get; private set; }

		public uint TimerTick { get; private set; }

		public uint MaxMessageDataSize { get; private set; }

		public uint MaxBlockDataSize { get; private set; }

		public uint MaxBlockDataSizForNx { get; private set; }
	}
}

using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Device.NXBase.Drive.Fault;

namespace GARDEZO.Device.NXBase.Transport
{
	/// <summary>
	/// Fault message transport object.
	/// </summary>
	public class NXFaultObjects : MessageTransportServiceBase, IActiveFaultCodeObject, IFaultHistoryDataObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="protocol">Synchron device protocol.</param>
		/// <param name="logger">Default logger. </param>
		/// <param name="isLittleEndian">Big or little endian.</param>
		public NXFaultObjects(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false) : base(protocol, logger, isLittleEndian)
		{
		}

		/// <summary>
		/// Loads active fault from drive.
		/// </summary>
		/// <param name="number">Fault number.</param>
		/// <param name="numberOfFaults">Fault amount in queue.</param>
		/// <param name="fault">Active fault.</param>
		public void GetActiveFault(byte number, out byte numberOfFaults, out IFaultStructure fault)
		{
			// Message object 0x12 reads active faults.
			GetFault(0x12, number, out numberOfFaults, out fault);
			Logger.DebugWithFormat("Reading active fault number {0}, fault count {1}.", number, numberOfFaults);
			if (fault != null)
			{
				Logger.Debug("Fault loaded.");
			}
		}

		/// <summary>
		/// Loads history fault from drive.
		/// </summary>
		/// <param name="number">Fault number.</param>
		/// <param name="numberOfFaults">Fault amount in queue.</param>
		/// <param name="fault">Active fault.</param>
		public void GetHistoryFault(byte number, out byte numberOfFaults, out IFaultStructure fault)
		{
			// Message object 0x13 reads the fault history with the same reply layout as active
			// faults.
			GetFault(0x13, number, out numberOfFaults, out fault);
			Logger.DebugWithFormat("Reading history fault number {0}, fault count {1}.", number, numberOfFaults);
			if (fault != null)
			{
				Logger.Debug("Fault loaded.");
			}
		}

		/// <summary>
		/// Reads fault from drive.
		/// </summary>
		/// <param name="messageObject">Message obejct to read.</param>
		/// <param name="number">Fault number.</param>
		/// <param name="numberOfFaults">Fault amount in queue.</param>
		/// <param name="fault">Fault.</param>
		private void GetFault(byte messageObject, byte number, out byte numberOfFaults, out IFaultStructure fault)
		{
			var data = new byte[] { number };

			Protocol.SendRead(new DeviceProtocolMessage(messageObject, data), out var reply);

			// First reply byte is the number of faults queued.
			numberOfFaults = reply.Data[0];
			// A reply holding only the count yields no fault; otherwise the fault begins at byte
			// 1.
			fault = reply.Data.Length > 1 ? new NXFaultStructure(reply.Data, 1, IsLittleEndian) : null;
		}
	}
}

using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Identification;
using GARDEZO.Device.Base.Transport;

namespace GARDEZO.Device.NXBase.Transport
{
    /// <summary>
    /// Application name transport object.
    /// </summary>
    public class NXApplicationNameObject : MessageTransportServiceBase, IApplicationNameObject
    {
	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="protocol">Synchron device protocol.</param>
	    /// <param name="logger">Default logger. </param>
	    /// <param name="isLittleEndian">Big or little endian.</param>
	    public NXApplicationNameObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false) : base(protocol, logger, isLittleEndian)
	    {
	    }

	    /// <summary>
        /// Loads application info structure from device.
        /// </summary>
        /// <param name="applicationNumber">Application number.</param>
        /// <returns>Application info.</returns>
        public IApplicationInfoStructure ReadApplicationInfo(byte applicationNumber)
        {
            // Request is the application number followed by a zero byte.
            var data = new byte[2];
            data[0] = applicationNumber;
            data[1] = 0;

            Protocol.SendRead(new DeviceProtocolMessage(17, data), out var reply);

            // A zero first reply byte means no application info is returned.
            if (reply.Data[0] == 0)
            {
                return null;
            }

            // Always parsed as big endian, whatever isLittleEndian the object was built with.
            IApplicationInfoStructure info = new ApplicationInfoStructure(reply.Data, 0, false);

	        return info;
        }
    }
}

/*
 * HMI connection over a generic data link with an asynchronous protocol. All connect, identify,
 * state and dispose behaviour comes from HmiConnectionBase, which wraps the async protocol in a
 * synchronous one on each connect.
 */
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class TcpHmiConnection : HmiConnectionBase
    {
        public TcpHmiConnection(IDataLink dataLink, IAsyncDeviceProtocol asyncDeviceProtocol, ICurrentTask currentTask, int connectingTimeout, int hmiMessageTimeout, ILogger logger)
            : base(dataLink, asyncDeviceProtocol, null, currentTask, connectingTimeout, hmiMessageTimeout, logger)
        {
        }
    }
}

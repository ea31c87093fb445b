using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Discovery;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.MonitorBus
{
  /// <summary>
  /// Each operation names both the adapter and the CAN node id, so a provider may serve several
  /// nodes on one adapter. AddInstance takes the starting baud rate and DisposeInstance removes the
  /// adapter for that same pair; ChangeBaudRate later replaces the rate. The send methods take a
  /// timeout. SendRead and SendWriteWithResponse return the reply through inMessage, while
  /// SendWrite returns nothing. All but GetState and GetActiveDevices document failure by
  /// ServiceReturnException rather than by a return code.
  /// </summary>
  public interface ICanAdapterProvider: ICanAdapterProviderHandle, ICanDeviceProvider
  {
    /// <summary>
    /// Vaihtaa adapterihtaan kuljettajalla uuden kommunikointinopeuden
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void ChangeBaudRate(ICanAdapter port, int canNodeId, uint newBaudRate, ILogger logger);

    /// <summary>
    /// Hakee tarvittaessa kuljettajalla dataa CAN-väylän adapterikorttikohtaisesta protokollasta.
    /// </summary>
    ProtocolState GetState(ICanAdapter port, int canNodeId, ILogger logger);

    /// <summary>
    /// Lisää uuden CAN-adapterikortin.
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void AddInstance(ICanAdapter port, int canNodeId, uint baudRate, ILogger logger);

    /// <summary>
    /// Lähettää lukupyynnön
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void SendRead(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
        out IDeviceProtocolMessage inMessage, ILogger logger);
 
    /// <summary>
    /// Lähettää kirjoituspyynnön vastauksella.
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void SendWriteWithResponse(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage,
        out IDeviceProtocolMessage inMessage, ILogger logger);

    /// <summary>
    /// Lähettää kirjoituspyynnön ilman vastausta.
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void SendWrite(ICanAdapter port, int canNodeId, uint timeout, IDeviceProtocolMessage outMessage, ILogger logger);

    /// <summary>
    /// Poistaa CAN-adapterin
    /// </summary>
    /// <exception cref="GARDEZO.Core.Common.Return.ServiceReturnException">Something went wrong</exception>
    void DisposeInstance(ICanAdapter port, int canNodeId);
  }
}

/*
 * Holds the protocol, logger and byte-order flag that transport objects share, all fixed once in
 * the constructor. It also provides a helper that logs errors under the name of the failing
 * method.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Device.Base.Transport
{
  public abstract class MessageTransportServiceBase
  {
    protected readonly bool IsLittleEndian;
    protected readonly ISyncDeviceProtocol Protocol;
    protected readonly ILogger Logger;
    protected MessageTransportServiceBase(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
    {
      Protocol = protocol;
      Logger = logger;
      IsLittleEndian = isLittleEndian;
    }

    /// <summary>
    /// A null additionalInfo selects the shorter message. Both messages name
    /// MessageTransportServiceBase whatever the derived type is.
    /// </summary>
    protected void LogError(string methodName, string additionalInfo = null)
    {
      if (additionalInfo == null)
        Logger.ErrorWithFormat("MessageTransportServiceBase {0} error.", methodName);
      else
        Logger.ErrorWithFormat("MessageTransportServiceBase {0} error, info: {1}.", methodName, additionalInfo);
    }

  }

}

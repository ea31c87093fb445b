/*
 * Abstract root for devices that keeps the device info service, connection and logger given to its
 * constructor; info and connection are public, while the logger is visible to subclasses only.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device;
using GARDEZO.Core.Device.Identification;

namespace GARDEZO.Device.Base.Device
{
  public abstract class DeviceBase : IDevice
  {
    protected DeviceBase(IDeviceInfoService deviceInfoService, IDeviceConnection deviceConnection, ILogger logger)
    {
      DeviceInfo = deviceInfoService;
      Connection = deviceConnection;
      Logger = logger;
    }
    protected ILogger Logger { get; private set; }
    public IDeviceInfoService DeviceInfo { get; private set; }
    public IDeviceConnection Connection { get; private set; }
  }
}

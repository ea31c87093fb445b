/*
 * Selects a device on a bus by a settable int id.
 */
namespace GARDEZO.Core.Communication.Media
{
  public interface IBusDeviceSelector
  {
    int DeviceId { get; set; }
  }
}

using GARDEZO.Core.Device.Control;
using System.Collections.Generic;

namespace GARDEZO.Core.Device.Identification
{
  /// <since>1.0.0.0</since>
  public interface IDeviceInfoService
  {
    /// <since>1.0.0.0</since>
    IList<IDeviceInfo> GetAllInfos();
    /// <since>1.0.0.0</since>
    string GetInfo(DeviceInfoType type);
  }
}

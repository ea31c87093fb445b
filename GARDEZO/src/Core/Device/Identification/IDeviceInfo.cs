namespace GARDEZO.Core.Device.Identification
{
  /// <since>1.0.0.0</since>
  public interface IDeviceInfo
  {
    /// <since>1.0.0.0</since>
    DeviceInfoType Type { get; }
    /// <since>1.0.0.0</since>
    string Value { get; }
  }
}

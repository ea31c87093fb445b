using GARDEZO.Core.Common.Identification;

namespace GARDEZO.Core.Device.Identification
{
  /// <since>1.0.0.0</since>
  public enum MediaType
  {
    /// <since>1.0.0.0</since>
    Serial,
    /// <since>1.0.0.0</since>
    Ethernet,
    /// <since>1.0.0.0</since>
    CAN
  }

  /// <since>1.0.0.0</since>
  public interface IDiscoveryResult
  {
    /// <since>1.0.0.0</since>
    bool MediaInUse { get; }
    /// <since>1.0.0.0</since>
    string Name { get; }
    /// <since>1.0.0.0</since>
    string SerialNumber { get; }
    /// <since>1.0.0.0</since>
    DeviceType DeviceType { get; }
    /// <since>1.0.0.0</since>
    MediaType MediaType { get; }
    /// <since>1.0.0.0</since>
    string DataLinkIdentification { get; }
    /// <since>1.0.0.0</since>
    string ConnectionString { get; }
  }
}

namespace GARDEZO.Core.Drive.Firmware
{
  /// <since>1.0.0.0</since>
  public interface IFirmware
  {
    /// <since>1.0.0.0</since>
    short BootVersion { get; }
    /// <since>1.0.0.0</since>
    string LoaderName { get; }
    /// <since>1.0.0.0</since>
    byte[] Loader { get; }
    /// <since>1.0.0.0</since>
    string FirmwareName { get; }
    /// <since>1.0.0.0</since>
    byte[] Firmware { get; }
  }
}

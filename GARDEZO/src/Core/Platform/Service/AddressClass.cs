using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Core.Platform.Service
{
  /// <summary>
  /// HMI object numbers of the service objects.
  /// </summary>
  public enum AddressClass
  {
    /// <summary>
    /// The init object, which takes the InitObjectCommands.
    /// </summary>
    AddressInit = TransportObject.NX_INIT_OBJECT
  }
}

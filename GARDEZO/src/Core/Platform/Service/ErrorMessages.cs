namespace GARDEZO.Core.Platform.Service
{
  /// <summary>
  /// Status word leading a service object reply.
  /// </summary>
  public enum ErrorMessages
  {
    /// <summary>
    /// The request succeeded; any other status is a failure (as VersionObject checks it).
    /// </summary>
    NoError = 0
  }
}

namespace GARDEZO.Communication.MonitorBus
{
  /// <summary>
  /// Opaque handle of a CAN adapter provider; callers cast it to ICanAdapterProvider.
  /// </summary>
  public interface ICanAdapterProviderHandle
  {
  }
}

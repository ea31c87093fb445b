namespace GARDEZO.Core.Device.Control
{
  /// <since>1.1.0.0</since>
  public interface IDeviceControlInterface
  {
    /// <since>1.1.0.0</since>
    event DeviceStatusUpdated StatusUpdatedEvent;

    /// <since>1.1.0.0</since>
    bool KeepAlive { get; set; }

    /// <since>1.1.0.0</since>
    double SpeedReference { get; set; }

    /// <since>1.1.0.0</since>
    double SpeedReferenceMin { get; }

    /// <since>1.2.3.0</since>
    double SpeedReferenceMax { get; }
    /// <since>1.2.3.0</since> 
    string SpeedReferenceUnit { get; }

    /// <since>1.1.0.0</since>
    void StartMotor(bool handsOn = true);

    /// <since>1.1.0.0</since>
    void StopMotor(bool coastStop = false);

    /// <since>1.2.4.0</since>
    void ResetActiveFaults();

    /// <since>1.1.0.0</since>
    IProcessData GetStatus();

    /// <since>1.1.0.0</since>
    void BlinkLed(int timeMs);

    /// <since>1.6.0.0</since>
    void SignalAppClosing();
  }
}

namespace GARDEZO.Core.Device.Control
{
  /// <since>1.0.0.0</since>
  public enum MotorDirection
  {
    /// <since>1.0.0.0</since>
    NotAvailable = 0, 
    /// <since>1.0.0.0</since>
    Clockwise     = 1,
    /// <since>1.0.0.0</since>
    CounterClockwise = 2
  }

  /// <since>1.0.0.0</since>
  public enum MotorState
  {
    /// <since>1.0.0.0</since>
    NotAvailable = 0,
    /// <since>1.0.0.0</since>
    NotRunning = 1,
    /// <since>1.0.0.0</since>
    Running = 2
  }

  /// <since>1.0.0.0</since>
  public interface IProcessData
  {
    /// <since>1.0.0.0</since>
    uint StatusWord { get; set; }

    /// <since>1.0.0.0</since>
    double ActualSpeedInReferenceUnits { get; }

    /// <since>1.0.0.0</since>
    MotorDirection MotorDirection { get; }

    /// <since>1.0.0.0</since>
    DeviceState DeviceState { get; }

    /// <since>1.0.0.0</since>
    MotorState MotorState { get; }

    /// <since>1.0.0.0</since>
    FaultState FaultState { get; }

    /// <since>1.0.0.0</since>
    AlarmState AlarmState { get; }

    /// <since>1.0.0.0</since>
    ControlPlace ControlPlace { get; }

    /// <since>1.0.0.0</since>
    ControlState ControlState { get; }
  }
}

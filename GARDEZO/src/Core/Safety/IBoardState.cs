namespace GARDEZO.Core.Safety
{
  /// <since>1.3.0.0</since>
  public enum BoadState
  {
    /// <since>1.3.0.0</since>
    Run,
    /// <since>1.3.0.0</since>
    ChangingFromStopToRun,
    /// <since>1.3.0.0</since>
    ChangingFromRunToStop,
    /// <since>1.3.0.0</since>
    Stopped,
  }

  /// <since>1.3.0.0</since>
  public interface IBoardState
  {
    /// <since>1.3.0.0</since>
    BoadState State { get; }
  }
}

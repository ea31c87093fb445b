using System;
using System.Runtime.InteropServices;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Core.Platform.Timers
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public delegate void TimerCallback( Object state );

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITimer : IDisposable
  {
    /// <!-- ver2.0 api -->
    TimerCallback Callback         { set; }

    /// <!-- ver2.0 api -->
    bool          Start(int period, int dueTime = 0);
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITimerFactory
  {
    /// <!-- ver2.0 api -->
    ITimer Create();
  }
}

/*
 * Declares a task abstraction: a factory creates optionally named, disposable tasks, Run takes a
 * TaskAction that is handed a CancellationToken, Abort is offered alongside Run, and ICurrentTask
 * provides Delay in milliseconds.
 */
using System;
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.Threading.Tasks
{
  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public delegate void TaskAction( CancellationToken cancellationToken );

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITask : IDisposable
  {
    void Run( TaskAction action );
    void Abort();
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ICurrentTask
  {
    void Delay(int milliseconds);
  }

  /// <!-- ver2.0 api -->
  [ComVisible(true)]
  public interface ITaskFactory
  {
    /// <!-- ver2.0 api -->
    ITask Create( string name = null );
  }
}

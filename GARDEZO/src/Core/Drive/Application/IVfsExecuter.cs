/*
 * Declares executing a stream, with an IVfsFileProvider supplying the named entries.
 */
using System.IO;

namespace GARDEZO.Core.Drive.Application
{
  public interface IVfsExecuter
  {
    void Execute(IVfsFileProvider fileProvider, Stream stream);
  }
}

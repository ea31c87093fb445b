/*
 * Declares parsing a stream, with a file provider, into a list of IVfsStatement items.
 */
using System.Collections.Generic;
using System.IO;

namespace GARDEZO.Core.Drive.Application
{
  public interface IVfsParser
  {
    IList<IVfsStatement> Parse(IVfsFileProvider fileProvider, Stream stream);
  }
}

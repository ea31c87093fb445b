/*
 * Declares three application-update operations: run an update from an archive, pick the active
 * application by byte number, and list applications keyed by that number.
 */
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Platform.IO.Compression;
using System.Collections.Generic;
namespace GARDEZO.Core.Drive.Application
{
  public interface IApplicationUpdateService
  {
    IServiceReturn Execute(IArchive archive);
    bool SetActiveApplication(byte applicationNumber);
    IDictionary<byte, IApplicationInfoStructure> ListApplications();
  }
}

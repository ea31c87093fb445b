/*
 * Declares one parsed statement with a pool number and a name, readable as a write struct or as
 * records.
 */
using GARDEZO.Core.Transport.HMI.Object;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Application
{
  public interface IVfsStatement
  {
    ushort Pool { get; }
    string StatementName { get; }

    IVfsWriteStruct GetAsWriteStruct();
    IList<IVfsWriteRecord> GetRecordStructs();
  }
}

/*
 * Declares fault queries for active or history faults, each returning a service result that wraps
 * a menu, a structure list or an element list.
 */
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.IO.Compression;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Fault
{
  public interface IFaultDiagnostics
  {
    IServiceReturn<IMenu> GetFaultMenu(Faults faults);
    IServiceReturn<IList<IFaultStructure>> GetFaultList(Faults faults);
    IServiceReturn<IList<IFaultElement>> GetFaults(Faults faults);
  }
}

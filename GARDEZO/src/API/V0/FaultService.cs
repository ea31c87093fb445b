/*
 * Fetches a drive's faults for the given Faults selection from IFaultDiagnostics and returns the
 * list, wrapped in IServiceReturn, unchanged.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Drive.Fault;
using System.Collections.Generic;

namespace GARDEZO.API.V0
{
    public class FaultService : MappableBase<IFaultDiagnostics>
    {
        public FaultService(IFaultDiagnostics original) : base(original)
        {
        }

        public IServiceReturn<IList<IFaultElement>> GetFaults(Faults faults)
            => OriginalObject.GetFaults(faults);
    }
}

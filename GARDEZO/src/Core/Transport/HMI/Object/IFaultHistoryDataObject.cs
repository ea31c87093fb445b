/*
 * Fetches a fault history entry by number and also reports the number of recorded faults.
 */
using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IFaultHistoryDataObject
{
    void GetHistoryFault(byte number, out byte numberOfFaults, out IFaultStructure fault);
}

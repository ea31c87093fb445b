/*
 * Fetches an active fault by number and also reports how many active faults there are.
 */
using GARDEZO.Core.Common.Fault;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IActiveFaultCodeObject
{
    void GetActiveFault(byte number, out byte numberOfFaults, out IFaultStructure fault);
}

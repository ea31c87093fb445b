/*
 * Tool interface for process data, fault history and fault menu updates. TimeoutMs is a short, so
 * its largest timeout is 32767 ms. UpdateFaultMenu filters by state and type masks and returns an
 * MT reference to the result.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IHandledToolInterface
{
    short TimeoutMs { get; set; }
    bool WriteProcessData(byte index, byte[] data, out byte status);
    bool ReadProcessData(byte index, byte count, out byte[] data, out byte status);
    bool ClearFaultHistory(out byte status);
    bool UpdateFaultMenu(FaultState stateMask, FaultType typeMask, out IMtReference index, out byte status);
    bool CloseToolInterface(out byte status);
}

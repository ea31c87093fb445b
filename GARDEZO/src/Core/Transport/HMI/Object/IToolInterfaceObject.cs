/*
 * Opens a byte handle that the process data, fault history and fault menu calls take, and that is
 * closed afterwards. Every status here is a byte, and UpdateFaultMenu returns an IMtReference.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IToolInterfaceObject
    {
        bool OpenToolInterface(out byte handle, out byte status);
        bool CloseToolInterface(byte handle, out byte status);

        bool WriteProcessData(byte handle, byte index, byte[] data, out byte status);
        bool ReadProcessData(byte handle, byte index, byte count, out byte[] data, out byte status);
        
        bool ClearFaultHistory(byte handle, out byte status);
        bool UpdateFaultMenu(byte handle, FaultState stateMask, FaultType typeMask, out IMtReference index, out byte status);
    }
}

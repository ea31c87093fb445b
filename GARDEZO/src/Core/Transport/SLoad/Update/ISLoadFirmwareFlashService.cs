/*
 * Flash steps: sync, read the target id, set the baud rate, erase a pool, and load records with
 * progress, phase and cancellation. LoadRecord returns a short; the others return bool.
 */
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Core.Transport.SLoad.Update
{
    public interface ISLoadFirmwareFlashService
    {
        bool Sync(int timeout);
        bool ReadTargetId(out ushort version, out ushort revision);
        bool SetBaudRate(int baudRate);
        short LoadRecord(byte[] data, FirmwareUpdateProgress progress, FirmwareUpdatePhase phase, CancellationToken cancellationToken, bool S7S8S9terminate = true);
        bool ErasePool(byte pool);
    }
}

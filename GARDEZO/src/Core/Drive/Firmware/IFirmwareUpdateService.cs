/*
 * Declares a firmware update from a named package inside an archive; initialBaudRate and baudRate
 * both default to 115200, and the progress callback and cancellation token are optional.
 */
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.SLoad.Update;

namespace GARDEZO.Core.Drive.Firmware
{
  public interface IFirmwareUpdateService
  {
    /// <since>1.9.0.25</since>
    IServiceReturn Execute(IArchive archive, string packageName, int initialBaudRate = 115200, int baudRate = 115200, FirmwareUpdateProgress progress = null, CancellationToken cancellationToken = null);
  }
}

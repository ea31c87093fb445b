/*
 * Holds one loader and firmware image pair for one boot version, taking the raw bytes from the two
 * archive entries' Content so the flash service can choose the pair that matches the drive's
 * reported boot version.
 */
using GARDEZO.Core.Drive.Firmware;
using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.Device.NXBase.Drive.Firmware
{
    public class NXFirmware : IFirmware
    {
        public NXFirmware(short bootVersion, string loaderName, IArchiveEntry loader, string firmwareName, IArchiveEntry firmware)
        {
            BootVersion = bootVersion;
            LoaderName = loaderName;
            Loader = loader.Content;
            FirmwareName = firmwareName;
            Firmware = firmware.Content;
        }
        public short BootVersion { get; }
        public string LoaderName { get; }
        public byte[] Loader { get; internal set; }
        public string FirmwareName { get; }
        public byte[] Firmware { get; internal set; }
    }
}

/*
 * Settable request that sets up a burst transfer: the file, telegrams per burst, data bytes per
 * telegram and the minimum gap between telegrams.
 */
namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IFileRequestBlock : IFileSystemBlock
{
    ushort FileIdentifier { get; set; }
    byte NoOfTelegramsInBurst { get; set; }
    byte SizeOfFileDataInTelegram { get; set; }
    ushort MinTimeBetweenTelegrams { get; set; }
}

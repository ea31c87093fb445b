/*
 * Lists the files a drive holds and fetches the contents of one file by its type.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Files;

public interface IDDCPFileService
{
    IList<IFileDescription> GetFileData();
    IFileTransferData GetFileDataTransferFromDrive(FileType fileType);
}

/*
 * Reply to a file block burst, giving the error code and the number of the failed telegram.
 */
namespace GARDEZO.Core.Transport.FC.FileSystem;

public interface IReplyToFileBlock : IFileSystemBlock
{
    byte ErrorCode { get; set; }
    byte FailedTelegramNo { get; set; }
}

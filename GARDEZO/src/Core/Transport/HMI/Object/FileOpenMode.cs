/*
 * File open mode, either read (1) or write (2); there is no zero member.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public enum FileOpenMode
{
    Read = 0x01,
    Write = 0x02
}

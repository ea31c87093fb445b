/*
 * Directory kinds: application is 1 and text is 2.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public enum DirectoryType
{
    APPLICATION_DIR = 0x01,
    TEXT_DIR = 0x02
}

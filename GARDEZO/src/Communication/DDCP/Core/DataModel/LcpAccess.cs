/*
 * LCP access levels 0–3: none, readable, read-write, writeable with lock.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    public enum LcpAccess
    {
        NoAccess = 0x0,
        Readable = 0x01,
        ReadAndWriteable = 0x02,
        WriteableWithLock = 0x03
    }
}

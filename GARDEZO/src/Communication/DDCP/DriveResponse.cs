using GARDEZO.Core.Transport.DDCP;

namespace GARDEZO.Communication.DDCP
{
    /// <summary>
    /// The access level a drive answers SetPassword with, in the first message data byte.
    /// </summary>
    public enum DriveResponse
    {
        /// <summary>
        /// Full access is read and write access, the panel access level LcpAccess.ReadAndWriteable.
        /// </summary>
        FullAccess = LcpAccess.ReadAndWriteable
    }
}

using GARDEZO.Device.V100.Transport;

namespace GARDEZO.Device.V100.FileSystem
{
    /// <summary>
    /// Status byte of a file object reply: a GeneralErrorCode as a signed byte.
    /// </summary>
    public enum FileAccessReturnCodes : byte
    {
        /// <summary>
        /// The file is read-only: GeneralErrorCode.Readonly (-10, 0xF6).
        /// </summary>
        Readonly = unchecked((byte)GeneralErrorCode.Readonly),

        /// <summary>
        /// Nothing left to read at the offset: GeneralErrorCode.BufferEmpty (-5, 0xFB).
        /// </summary>
        ReadEOF = unchecked((byte)GeneralErrorCode.BufferEmpty)
    }
}

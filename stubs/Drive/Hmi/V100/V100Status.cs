// Stand-in for the status bytes of a V100 drive's replies (a device we lack).
using GARDEZO.Device.V100.Transport;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Status bytes the V100 objects answer with: the library's GeneralErrorCode as a signed byte.
    /// </summary>
    public static class V100Status
    {
        public const byte Ok = 0;

        public static readonly byte Error = unchecked((byte)GeneralErrorCode.Error);
        public static readonly byte NotImplemented = unchecked((byte)GeneralErrorCode.NotImplemented);
        public static readonly byte InUse = unchecked((byte)GeneralErrorCode.InUse);
        public static readonly byte BufferEmpty = unchecked((byte)GeneralErrorCode.BufferEmpty);
        public static readonly byte NotFound = unchecked((byte)GeneralErrorCode.NotFound);
        public static readonly byte Readonly = unchecked((byte)GeneralErrorCode.Readonly);
        public static readonly byte SizeMismatch = unchecked((byte)GeneralErrorCode.SizeMismatch);
        public static readonly byte ParameterOutOfLimits = (byte)GeneralErrorCode.ParameterOutOfLimits;

        public static byte[] Reply(byte status)
        {
            return new[] { status };
        }
    }
}

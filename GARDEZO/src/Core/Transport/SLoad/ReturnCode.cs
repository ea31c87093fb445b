/*
 * Lists reply codes 0x30 to 0x36 and a separate set of target results.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum ReturnCode
    {
        Ack       = 0x30,
        Nack      = 0x31,
        End       = 0x32,
        LoaderStart = 0x33,

        NackFlash = 0x34,
        AckWithDelay = 0x35,
        EndDelay = 0x36
    }

    /// <summary>
    /// Ok is 0, and the rest run from 201 to 205, a different range from ReturnCode's values.
    /// </summary>
    public enum TargetReturn
    {
        Ok = 0,
        Nack = 201,
        End = 202,
        NackFlash = 203,
        UnknownError = 204,
        DelayError = 205
    }
}

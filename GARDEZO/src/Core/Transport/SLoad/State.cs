/*
 * Load states numbered from Started 1 to LoaderReady 10; an unset State is 0, which names nothing.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum State
    {
        Started = 1,
        OpeningComPort,
        LoadingLoader,
        StartPoolErase,
        StartBaudrate,
        LoadingFirmware,
        Ready,
        Waiting,
        TargetSync,
        LoaderReady
    }
}

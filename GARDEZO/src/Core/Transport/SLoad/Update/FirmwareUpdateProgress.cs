/*
 * A progress callback that gives the phase plus current and total counts.
 */
namespace GARDEZO.Core.Transport.SLoad.Update
{
    public delegate void FirmwareUpdateProgress(FirmwareUpdatePhase phase, int current, int total);
}

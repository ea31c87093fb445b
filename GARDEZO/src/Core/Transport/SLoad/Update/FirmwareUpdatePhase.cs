/*
 * Update phases in order, from Loader 0 to PostUpdate 3, with Loader as the default.
 */
namespace GARDEZO.Core.Transport.SLoad.Update
{
    public enum FirmwareUpdatePhase
    {
        Loader,
        ErasePool,
        Firmware,
        PostUpdate
    }
}

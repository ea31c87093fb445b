/*
 * Numbers the markers for load blocks, starting at 0x2000.
 */
namespace GARDEZO.Core.Transport.SLoad
{
    public enum Block
    {
        /// <summary>
        /// Start and End are aliases of the first and last markers, StartLoader 0x2000 and
        /// EndSystem 0x200D, so the range Start to End covers every member.
        /// </summary>
        Start = 0x2000,
        StartLoader = 0x2000,
        EndLoader,
        StartFirmware,
        EndFirmware,
        StartApplication,
        EndApplication,
        StartOption,
        EndOption,
        StartText,
        EndText,
        DescriptionData,
        DescriptionDataEnd,
        StartSystem,
        EndSystem,
        End = EndSystem
    }
}

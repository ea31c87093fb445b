using GARDEZO.Core.Transport.SLoad;

namespace GARDEZO.Device.NXBase.Drive.Firmware
{
    /// <summary>
    /// Result codes of the SLoad record services, compared with both byte and short returns.
    /// </summary>
    public static class SLoadStatus
    {
        /// <summary>
        /// Success, TargetReturn.Ok.
        /// </summary>
        public const int Ok = (int)TargetReturn.Ok;
    }
}

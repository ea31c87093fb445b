namespace GARDEZO.Device.NXBase.Drive.Firmware
{
    /// <summary>
    /// Internal state flags of the drive
    /// </summary>
    internal enum DriveState
    {
        /// <summary>
        /// Ok
        /// </summary>
        Ok=0,

        /// <summary>
        /// No initial HMI connection
        /// </summary> 
        NoInitialHMIConnection=1
    }
}

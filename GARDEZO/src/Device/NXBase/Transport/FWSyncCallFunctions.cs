namespace GARDEZO.Device.NXBase.Transport
{
    /// <summary>
    /// Firmware call numbers that are read back through the control place object.
    /// </summary>
    public enum FWSyncCallFunctions : byte
    {
        /// <summary>
        /// Follows the write calls 1 to 6 (control, speed reference, direction, reset, run, coast
        /// stop) that NXDeviceControlInterface sends to the same object.
        /// </summary>
        ReadActualSpeed = 7
    }
}

namespace WLCP.Core.Device
{
    /// <summary>
    /// Result code of a wizard start or stop; the values are those of the drive's wizard status.
    /// </summary>
    public enum WizardStatus : byte
    {
        OK = 0
    }
}

namespace GARDEZO.Communication.HMIProtocol.Utils
{
    /// <summary>
    /// Piirin sukupolvityyppi
    /// </summary>
    public enum PlatformType
    {
        /// <summary>
        /// Generation codes 0 and 1. M is the default of the type.
        /// </summary>
        M = 0x00,
        NX = 0x01
    }
}

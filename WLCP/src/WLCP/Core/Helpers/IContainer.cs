namespace WLCP.Core.Helpers
{
    /// <summary>
    /// Shared state of the app that the device layer reads and fills.
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        /// Drive type text, e.g. "FC302".
        /// </summary>
        string DeviceType { get; set; }

        /// <summary>
        /// True while a parameter setup or backup runs; device polling pauses meanwhile.
        /// </summary>
        bool IsParameterSetupOrBackUpRunning { get; set; }

        /// <summary>
        /// Returns the shared instance.
        /// </summary>
        IContainer GetInstance();
    }
}

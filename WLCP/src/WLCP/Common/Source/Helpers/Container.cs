using WLCP.Core.Helpers;

namespace WLCP.Common.Source.Helpers
{
    /// <summary>
    /// Shared state of the app between the view models and the device layer; one instance,
    /// registered in the app's container.
    /// </summary>
    public class Container : IContainer
    {
        public string DeviceType { get; set; }

        /// <summary>
        /// Set by the backup and restore screens while they run; the device pauses its polling.
        /// </summary>
        public bool IsParameterSetupOrBackUpRunning { get; set; }

        public IContainer GetInstance()
        {
            return this;
        }
    }
}

using System.Threading.Tasks;
using WLCP.Core.Connection;

namespace WLCP.Common.Source.Adapter.Connection
{
    /// <summary>
    /// Connects the app to one drive at a time; ConnectedDevice (from IDeviceConnection) is that
    /// drive, or null.
    /// </summary>
    public interface IDeviceConnector : IDeviceConnection
    {
        /// <summary>
        /// Address of the connected drive; null while none is connected.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// Drops any earlier drive and connects to the one at the address
        /// (SwitchingDeviceFactory.SimulationAddress: the simulated drive). False when it failed.
        /// </summary>
        Task<bool> ConnectAsync(string address);

        /// <summary>
        /// Closes and releases the connected drive, if any.
        /// </summary>
        Task DisconnectAsync();
    }
}

using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// A parameter whose value is chosen from a list of options.
    /// </summary>
    public interface IDeviceNameValueParameter
    {
        IList<INameValuePair> ValueOptions { get; }
    }
}
